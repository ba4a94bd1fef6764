/*
 * Backs the Notifications settings page from two sources: local NotificationPreferences for the
 * push toggles, and ProfileStore for the server-side SMS state. Preference setters go through
 * Write, which applies the change and then raises every property, so derived flags such as
 * AlertsAvailable and ShowsAlertsHint update together. SMS values are never cached here; they are
 * read from the store on each get and refreshed through OnStoreChanged while the page is
 * subscribed. Refresh starts a single profile load the first time it finds no profile.
 */
using System;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Features.Profile;
using Cortex.Core.Notifications;

namespace Cortex.App.Pages.Personalize.Notifications;

/// <summary>
/// Notifications settings page.
/// </summary>
public sealed class NotificationsViewModel : PersonalizeViewModel
{
    private readonly ProfileStore profile;
    private readonly INavigator navigator;
    private readonly NotificationPreferences preferences;
    private readonly INotificationChannel channel;
    private readonly bool showsAlertCategories;
    private readonly Action? briefingTurnedOn;
    /// <summary>
    /// Set once the first automatic load is started, so later Refresh calls do not reload after a
    /// failure; RetryCommand loads again on request.
    /// </summary>
    private bool loadRequested;

    /// <summary>
    /// The base class receives marshal. Alert category toggles stay hidden unless a caller passes
    /// showsAlertCategories as true. briefingTurnedOn runs when the Daily briefing switch is turned on.
    /// </summary>
    public NotificationsViewModel(
        ProfileStore profile,
        INavigator navigator,
        NotificationPreferences preferences,
        INotificationChannel channel,
        Action<Action>? marshal = null,
        bool showsAlertCategories = false,
        Action? briefingTurnedOn = null)
        : base(marshal)
    {
        this.profile = profile;
        this.navigator = navigator;
        this.preferences = preferences;
        this.channel = channel;
        this.showsAlertCategories = showsAlertCategories;
        this.briefingTurnedOn = briefingTurnedOn;

        OpenSmsCommand = new RelayCommand(() =>
            navigator.Open(new NavTarget("personalize", "sms")));

        RetryCommand = new RelayCommand(() => Run(() => profile.LoadAsync()));

        OpenWindowsSettingsCommand = new RelayCommand(channel.OpenWindowsSettings);

        VerifyPhoneCommand = new RelayCommand(() =>
            navigator.Open(new NavTarget("verify-phone", null)));
    }

    public ICommand OpenSmsCommand { get; }

    public ICommand RetryCommand { get; }

    public ICommand OpenWindowsSettingsCommand { get; }

    public ICommand VerifyPhoneCommand { get; }

    // MARK: Push notifications

    public NotificationAccess Access => channel.Access;

    /// <summary>
    /// Any access value other than Allowed or OffInWindowsSettings, including TrayOnly, falls
    /// through to the tray-icon wording and the Secondary tone below.
    /// </summary>
    public string AccessStatus => channel.Access switch
    {
        NotificationAccess.Allowed => "Allowed",
        NotificationAccess.OffInWindowsSettings => "Off in Windows Settings",
        _ => "Through the tray icon",
    };

    public Tone AccessTone => channel.Access switch
    {
        NotificationAccess.Allowed => Tone.Success,
        NotificationAccess.OffInWindowsSettings => Tone.Danger,
        _ => Tone.Secondary,
    };

    public string? AccessHint => channel.Access == NotificationAccess.OffInWindowsSettings
        ? "Windows is blocking notifications from On-Device assistant for OEMs."
        : null;

    public string? AccessInfo => channel.Access == NotificationAccess.TrayOnly
        ? "Windows didn't accept On-Device assistant for OEMs as a notification sender, so alerts come from its tray icon instead."
        : null;

    public bool HasAccessHint => AccessHint is not null;

    public bool CanOpenWindowsSettings => channel.Access == NotificationAccess.OffInWindowsSettings;

    public bool NotificationsEnabled
    {
        get => preferences.Enabled;
        set => Write(() => { preferences.Enabled = value; });
    }

    public string NotificationsInfo =>
        "The assistant lets you know when something finishes or needs you, even while it's hidden in the tray.";

    public bool AlertsAvailable => preferences.Enabled;

    public bool ShowsAlertCategories => showsAlertCategories;

    /// <summary>
    /// The category hint shows whenever push is switched off here or Windows is blocking it, since
    /// category switches have no effect in either case.
    /// </summary>
    public bool ShowsAlertsHint =>
        !preferences.Enabled || channel.Access == NotificationAccess.OffInWindowsSettings;

    public string ResearchAlertsHint => "Turn on notifications first.";

    public bool ResearchAlertsEnabled
    {
        get => preferences.Research;
        set => Write(() => { preferences.Research = value; });
    }

    public bool ApprovalAlertsEnabled
    {
        get => preferences.Approvals;
        set => Write(() => { preferences.Approvals = value; });
    }

    public bool BriefingAlertsEnabled
    {
        get => preferences.Briefing;
        set => Write(() =>
        {
            // The check runs before the assignment so the callback fires only on an off-to-on
            // transition; setting true while already on does not fire it again, and turning it off
            // never does.
            if (value && !preferences.Briefing) briefingTurnedOn?.Invoke();
            preferences.Briefing = value;
        });
    }

    public bool ThreadAlertsEnabled
    {
        get => preferences.Threads;
        set => Write(() => { preferences.Threads = value; });
    }

    // MARK: Texts from the assistant

    public bool IsSmsLoading => profile.Profile is null && profile.LastError is null;

    public bool HasLoadError => profile.Profile is null && profile.LastError is not null;

    public string LoadError => "Couldn't load your profile. Pull to refresh or try again.";

    /// <summary>
    /// Maps to three states: no SMS data gives null (status hidden), SmsEnabled false gives "Off",
    /// and SmsEnabled true or null gives "On".
    /// </summary>
    public string? SmsStatus => profile.Sms?.SmsEnabled is false
        ? "Off"
        : (profile.Sms is null ? null : "On");

    public bool HasSmsStatus => SmsStatus is not null;

    /// <summary>
    /// Counts PhoneVerified null the same as false, but only once SMS data exists; with no SMS data
    /// nothing is asked of the user.
    /// </summary>
    public bool NeedsPhoneVerification => profile.Sms is { } sms && sms.PhoneVerified != true;

    public string VerifyPhoneLabel => "Verify phone number";

    public bool AnswersTexts
    {
        get => profile.Sms?.SmsConversationalEnabled == true;
        set
        {
            // Skips the server call when the value already matches. There is no local override, so
            // the switch keeps showing the stored value until the store reports the change.
            if (value == AnswersTexts)
            {
                return;
            }

            Run(() => profile.SetSmsConversationalEnabledAsync(value));
        }
    }

    /// <summary>
    /// Enabled only once a profile has loaded, matching the point at which AnswersTexts can reflect
    /// real server state.
    /// </summary>
    public bool CanToggleAnswersTexts => profile.Profile is not null;

    public string AnswerTextsHint =>
        "Text the assistant to get things done";

    public string AnswerTextsInfo =>
        "Text the DG Cortex number and the assistant answers — setting reminders, looking things up, texting your saved contacts, placing orders: the same actions it takes on a call. Each message is handled on its own for now, and it can't search your saved email or files over text yet.";

    public bool ShowsAnswerTextsUnverifiedHint => AnswersTexts && NeedsPhoneVerification;

    public string AnswerTextsUnverifiedHint =>
        "Needs a verified phone number.";

    public override void Refresh()
    {
        // Only the first Refresh that finds no profile starts a load; RaiseAll still runs on every
        // call so bindings pick up the current store and channel state.
        if (!loadRequested && profile.Profile is null)
        {
            loadRequested = true;
            Run(() => profile.LoadAsync());
        }

        RaiseAll();
    }

    protected override void Subscribe()
    {
        profile.Changed += OnStoreChanged;
    }

    protected override void Unsubscribe()
    {
        profile.Changed -= OnStoreChanged;
    }

    /// <summary>
    /// Runs the change synchronously and then raises all properties, because one preference can
    /// affect several derived properties.
    /// </summary>
    private void Write(Action change)
    {
        change();
        RaiseAll();
    }
}
