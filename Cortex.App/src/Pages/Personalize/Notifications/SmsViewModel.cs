/*
 * Backs the SMS settings page, reading SMS state from ProfileStore and writing the two switches
 * through it. Each switch keeps a nullable local override that shows the requested value
 * immediately, while Save performs the write, reloads from the server if the write fails, and then
 * decides success by comparing the reloaded state with what was asked. Per-switch write counters
 * ensure that only the most recent write clears its override. A success invokes the optional saved
 * callback, and a failure sets SaveError. CopyNumber puts the reply number on the clipboard and
 * sets Copied. Subscribe clears Copied and SaveError each time it runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Features.Profile;

namespace Cortex.App.Pages.Personalize.Notifications;

/// <summary>
/// SMS settings page.
/// </summary>
public sealed class SmsViewModel : PersonalizeViewModel
{
    private readonly ProfileStore profile;
    /// <summary>
    /// Defaults to ClipboardText.TrySet; a false result means nothing was copied, so Copied stays
    /// false.
    /// </summary>
    private readonly Func<string, bool> copy;
    private readonly Action? saved;
    /// <summary>
    /// Null means no write is pending and the getter falls back to the store value; non-null holds
    /// the value the user just asked for.
    /// </summary>
    private bool? sendsTexts;
    private bool? answersTexts;
    /// <summary>
    /// Incremented on every write so a settle callback can tell whether a newer write for the same
    /// switch has started since.
    /// </summary>
    private int sendsWrites;
    private int answersWrites;
    private bool copied;
    private bool loadRequested;
    private string? saveError;

    public SmsViewModel(
        ProfileStore profile,
        INavigator navigator,
        Action<string> openUri,
        Action<Action>? marshal = null,
        Func<string, bool>? copy = null,
        Action? saved = null)
        : base(marshal)
    {
        this.profile = profile;
        this.copy = copy ?? ClipboardText.TrySet;
        this.saved = saved;

        RetryCommand = new RelayCommand(() => Run(() => profile.LoadAsync()));

        VerifyPhoneCommand = new RelayCommand(() =>
            navigator.Open(new NavTarget("verify-phone", null)));

        CopyNumberCommand = new RelayCommand(CopyNumber);

        OpenPrivacyPolicyCommand = new RelayCommand(() =>
            openUri("https://assistant.example/privacy"));

        OpenTermsCommand = new RelayCommand(() =>
            openUri("https://assistant.example/terms"));
    }

    public ICommand RetryCommand { get; }

    public ICommand VerifyPhoneCommand { get; }

    public ICommand CopyNumberCommand { get; }

    public ICommand OpenPrivacyPolicyCommand { get; }

    public ICommand OpenTermsCommand { get; }

    public string Title => "SMS";

    public bool IsLoaded => profile.Profile is not null;

    public bool IsLoading => profile.Profile is null && profile.LastError is null;

    public bool HasLoadError => profile.Profile is null && profile.LastError is not null;

    public string LoadError => "Couldn't load your profile. Pull to refresh or try again.";

    private SmsState? Sms => profile.Sms;

    private bool CarrierBlocked => Sms?.SmsCarrierBlockedAt is not null;

    public bool SendsTexts
    {
        // With no override, a null SmsEnabled counts as on here, while AnswersTexts treats a null
        // SmsConversationalEnabled as off.
        get => sendsTexts ?? Sms?.SmsEnabled != false;
        set
        {
            // Ignores changes before the profile loads and repeats of the current value, so no
            // server write is sent for them.
            if (!IsLoaded || value == SendsTexts)
            {
                return;
            }

            // Example: turning the switch off (write 1) and then on (write 2) leaves the first
            // settle seeing 1 ≠ 2, so it keeps the override at true. Only the second settle clears
            // it.
            int write = ++sendsWrites;
            sendsTexts = value;

            Save(
                () => profile.SetSmsEnabledAsync(value),
                state => state.SmsEnabled != false,
                asked: value,
                settle: () =>
                {
                    if (write == sendsWrites)
                    {
                        sendsTexts = null;
                    }
                });
        }
    }

    public bool AnswersTexts
    {
        get => answersTexts ?? Sms?.SmsConversationalEnabled == true;
        set
        {
            if (!IsLoaded || value == AnswersTexts)
            {
                return;
            }

            int write = ++answersWrites;
            answersTexts = value;

            Save(
                () => profile.SetSmsConversationalEnabledAsync(value),
                state => state.SmsConversationalEnabled == true,
                asked: value,
                settle: () =>
                {
                    if (write == answersWrites)
                    {
                        answersTexts = null;
                    }
                });
        }
    }

    public string SendsTextsLabel => "Allow DG Cortex to send SMS on my behalf.";

    public string AnswersTextsLabel => "Answer my texts";

    public string AnswersTextsHint =>
        "Text the assistant to get things done";

    public string AnswersTextsInfo =>
        "Text the DG Cortex number and the assistant answers — setting reminders, looking things up, texting your saved contacts, placing orders: the same actions it takes on a call. Each message is handled on its own for now, and it can't search your saved email or files over text yet.";

    public bool ShowsUnverifiedHint => AnswersTexts && Sms?.PhoneVerified == false;

    public string UnverifiedHint => "Needs a verified phone number.";

    public string VerifyPhoneLabel => "Verify phone number";

    /// <summary>
    /// Suppressed while the unverified hint is showing, so only one of the two hints appears at a
    /// time.
    /// </summary>
    public bool ShowsBlockedHint => AnswersTexts && !ShowsUnverifiedHint && CarrierBlocked;

    public string BlockedHint => "Replies can't be delivered until you confirm by text above.";

    /// <summary>
    /// A blank or whitespace-only number is treated as absent, which hides the reply line, the copy
    /// action and the replies-off hint.
    /// </summary>
    public string? ReplyNumber =>
        string.IsNullOrWhiteSpace(Sms?.SmsReplyNumber) ? null : Sms!.SmsReplyNumber;

    public bool HasReplyNumber => ReplyNumber is not null;

    public string ReplyLine =>
        ReplyNumber is { } number ? PersonalizeText.SmsTextNumber(number) : string.Empty;

    public bool ShowsRepliesOffHint => HasReplyNumber && !AnswersTexts;

    public string RepliesOffHint => "Texts to this number get no reply until \"Answer my texts\" is on.";

    public string CopyNumberLabel => "Copy number";

    public bool Copied => copied;

    public bool ShowsCarrierBanner => CarrierBlocked && SendsTexts;

    public string CarrierBannerTitle => "Confirm by text to re-enable";

    public string CarrierBannerText =>
        Cortex.Core.Features.Reach.ReachHints.Copy(
            Cortex.Core.Features.Reach.ReachHint.SmsBlocked,
            ReplyNumber);

    public string? SaveError => saveError;

    public bool HasSaveError => saveError is not null;

    public string Disclosure =>
        "When enabled, DG Cortex may send SMS messages you configure (e.g. location-based alerts to people you choose). Message frequency may vary. Message and data rates may apply. Reply STOP to opt out of any message; reply HELP for help. See Privacy Policy and Terms.";

    public string PrivacyPolicyLabel => "Privacy Policy";

    public string TermsLabel => "Terms";

    public override void Refresh()
    {
        if (!loadRequested && profile.Profile is null)
        {
            loadRequested = true;
            Run(() => profile.LoadAsync());
        }

        RaiseAll();
    }

    protected override void Subscribe()
    {
        // Copied and any earlier save error are cleared each time the page subscribes, before it
        // starts listening for store changes.
        copied = false;
        saveError = null;
        profile.Changed += OnStoreChanged;
    }

    protected override void Unsubscribe()
    {
        profile.Changed -= OnStoreChanged;
    }

    private void Save(
        Func<Task<bool>> write,
        Func<SmsState, bool> server,
        bool asked,
        Action settle)
    {
        // Clears the old error and raises all properties before the write, so the override value
        // appears immediately.
        saveError = null;
        RaiseAll();

        Run(async () =>
        {
            bool ok = await write().ConfigureAwait(true);

            if (!ok)
            {
                // A failed write may still have reached the server, so the profile is reloaded to
                // learn the real state before deciding.
                await profile.LoadAsync().ConfigureAwait(true);
            }

            // Settling before the check lets the getter fall back to the reloaded store value,
            // unless a newer write has replaced the override.
            settle();

            // Counts as saved if the write succeeded, or if the reloaded state already matches the
            // requested value. If SMS data is missing after the reload, the save is reported as
            // failed.
            if (ok || (profile.Sms is { } sms && server(sms) == asked))
            {
                saved?.Invoke();
            }
            else
            {
                saveError = "Couldn't save changes.";
            }
        });
    }

    private void CopyNumber()
    {
        // Returns without setting Copied when there is no reply number or the copy call reports
        // failure.
        if (ReplyNumber is not { } number || !copy(number))
        {
            return;
        }

        copied = true;
        Raise(nameof(Copied));
    }
}
