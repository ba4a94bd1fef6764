/*
 * Drives the privacy panel from PrivacyStore and ProfileStore, plus, when supplied, the on-PC
 * conversation store and the photo booth wall. Toggles and status read live from those sources.
 * Each destructive action takes two steps: a first command only raises a Confirming flag that
 * shows a dialog. Then a Confirm or Cancel command clears the flag, and only Confirm starts the
 * work. Changed events from every present source feed the base OnStoreChanged. Refresh re-raises
 * all properties and asks the three gated commands to re-check whether they can run. BoothPhotos
 * and OpenBoothPhotos are init-only, so they are fixed once the object is built.
 */
#nullable enable

using System;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Features.Conversations;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;

namespace Cortex.App.Pages.Personalize.Privacy;

/// <summary>
/// The Privacy & data panel: transcript saving and usage sharing, the on-PC voice conversations and photo booth photos with
/// their one-tap wipes, and account deletion. Turning transcripts off, clearing stored data and deleting the account each
/// ask for confirmation first.
/// </summary>
public sealed class PrivacyViewModel : PersonalizeViewModel
{
    private readonly PrivacyStore privacy;
    private readonly ProfileStore profile;
    private readonly Action<string> openUri;
    private readonly LocalConversations? local;
    /// <summary>
    /// Each flag drives one confirmation dialog and is changed only through the base Set, via its
    /// private property setter.
    /// </summary>
    private bool confirmingStopTranscripts;
    private bool confirmingClearLocal;
    private bool confirmingDeleteAccount;
    private bool confirmingClearBooth;

    public string Title { get; init; } = "Privacy";

    /// <param name="local">Optional: the on-PC voice-conversation store, for the "On this PC" usage row and its clear action.
    /// Null (the default) omits the whole section.</param>
    public PrivacyViewModel(
        PrivacyStore privacy,
        ProfileStore profile,
        Action<string> openUri,
        Action<Action>? marshal = null,
        LocalConversations? local = null) : base(marshal)
    {
        this.privacy = privacy;
        this.profile = profile;
        this.openUri = openUri;
        this.local = local;
        // Offered only while there are conversations to clear. Refresh re-checks this through
        // RaiseCanExecuteChanged.
        this.ClearLocalConversationsCommand = new RelayCommand(() => { this.ConfirmingClearLocal = true; }, () => this.CanClearLocalConversations);
        this.ConfirmClearLocalCommand = new RelayCommand(() =>
        {
            this.ConfirmingClearLocal = false;
            // Uses the captured constructor argument. A null store means the section is absent, so
            // confirming does nothing.
            if (local != null)
            {
                this.Run(local.ClearAsync);
            }
        });
        this.CancelClearLocalCommand = new RelayCommand(() => { this.ConfirmingClearLocal = false; });
        // The flag is cleared before the wipe starts, so the dialog closes while the store works.
        this.ConfirmStopTranscriptsCommand = new RelayCommand(() => { this.ConfirmingStopTranscripts = false; this.Run(() => privacy.DisableTranscriptsAndDeleteAsync()); });
        this.CancelStopTranscriptsCommand = new RelayCommand(() => { this.ConfirmingStopTranscripts = false; });
        // The link opens through the injected openUri callback rather than directly.
        this.OpenPrivacyPolicyCommand = new RelayCommand(() => openUri("https://assistant-vendor.example/privacy"));
        // Blocked while a deletion is in progress, so a second confirmation cannot be opened
        // mid-delete.
        this.DeleteAccountCommand = new RelayCommand(() => { this.ConfirmingDeleteAccount = true; }, () => !profile.IsDeleting);
        this.ConfirmDeleteAccountCommand = new RelayCommand(() =>
        {
            this.ConfirmingDeleteAccount = false;
            this.Run(async () =>
            {
                // isAnonymous is true only for a loaded anonymous profile; a missing profile
                // passes false. AccountDeleted fires only when the store reports success.
                if (await profile.DeleteAccountAsync(isAnonymous: profile.Profile?.IsAnonymous == true))
                {
                    this.AccountDeleted?.Invoke();
                }
            });
        });
        this.CancelDeleteAccountCommand = new RelayCommand(() => { this.ConfirmingDeleteAccount = false; });
        this.ClearBoothPhotosCommand = new RelayCommand(() => { this.ConfirmingClearBooth = true; }, () => this.CanClearBoothPhotos);
        this.ConfirmClearBoothCommand = new RelayCommand(() =>
        {
            this.ConfirmingClearBooth = false;
            // The clear runs synchronously, not through Run. Refresh is called straight after so
            // the usage text and the Clear button's can-execute update at once.
            this.BoothPhotos?.Clear();
            this.Refresh();
        });
        this.CancelClearBoothCommand = new RelayCommand(() => { this.ConfirmingClearBooth = false; });
        this.OpenBoothPhotosCommand = new RelayCommand(() => this.OpenBoothPhotos?.Invoke());
    }

    /// <summary>Raised after a successful account deletion, so the host can show the signed-out state.</summary>
    public event Action? AccountDeleted;

    /// <summary>Asks to confirm clearing the on-PC voice conversations.</summary>
    public ICommand ClearLocalConversationsCommand { get; }

    public ICommand ConfirmClearLocalCommand { get; }
    public ICommand CancelClearLocalCommand { get; }
    public ICommand ConfirmStopTranscriptsCommand { get; }
    public ICommand CancelStopTranscriptsCommand { get; }
    public ICommand OpenPrivacyPolicyCommand { get; }
    public ICommand DeleteAccountCommand { get; }
    public ICommand ConfirmDeleteAccountCommand { get; }
    public ICommand CancelDeleteAccountCommand { get; }

    /// <summary>The photo booth's saved wall: null, and the whole "On this PC" Photo booth photos section hidden, when there
    /// is none.</summary>
    public PhotoBoothWall? BoothPhotos { get; init; }

    /// <summary>Takes you to the Photo booth page. Null when none is wired.</summary>
    public Action? OpenBoothPhotos { get; init; }

    public bool ShowsBoothPhotos => this.BoothPhotos != null;

    public ICommand ClearBoothPhotosCommand { get; }
    public ICommand ConfirmClearBoothCommand { get; }
    public ICommand CancelClearBoothCommand { get; }
    public ICommand OpenBoothPhotosCommand { get; }

    public string BoothPhotosTitle => "Photo booth photos";

    /// <summary>The booth's own on-disk figure, live off the wall's Changed.</summary>
    public string BoothPhotosUsage
    {
        get
        {
            // With no wall, the usage copy is built from zero sheets and zero bytes.
            var (sheets, byteTotal) = this.BoothPhotos?.OnDisk ?? (Sheets: 0, Bytes: 0L);
            return PhotoBoothPhotosCopy.Usage(sheets, byteTotal);
        }
    }

    /// <summary>Gates the Clear action: an empty wall has nothing to clear.</summary>
    public bool CanClearBoothPhotos => (this.BoothPhotos?.OnDisk.Sheets ?? 0) > 0;

    public string BoothOpenFolderLabel => "Open folder";

    public string ClearBoothConfirmTitle =>
        "Clear the photo booth's photos?";

    public string ClearBoothConfirmBody =>
        PhotoBoothPhotosCopy.ConfirmBody(this.BoothPhotos?.OnDisk.Sheets ?? 0);

    public bool ConfirmingClearBooth { get => this.confirmingClearBooth; private set => Set(ref this.confirmingClearBooth, value); }

    public bool SaveTranscripts
    {
        get => this.privacy.SaveTranscripts;
        set
        {
            if (value == this.privacy.SaveTranscripts)
            {
                return;
            }
            // Turning transcripts on needs no confirmation and goes straight to the store.
            if (value)
            {
                this.privacy.EnableTranscripts();
                return;
            }
            // Turning them off leaves the store untouched and opens the dialog instead. Raising
            // SaveTranscripts makes a bound toggle re-read the store, which is still true, so it
            // snaps back on until the user confirms.
            this.ConfirmingStopTranscripts = true;
            this.Raise(nameof(SaveTranscripts));
        }
    }

    public bool ConfirmingStopTranscripts { get => this.confirmingStopTranscripts; private set => Set(ref this.confirmingStopTranscripts, value); }

    public bool ShowsLocalConversations => this.local != null;

    /// <summary>
    /// Falls back to "PC" for the copy when no local store is supplied.
    /// </summary>
    private string Machine => this.local?.Machine ?? "PC";

    public string LocalConversationsTitle => LocalConversationsCopy.Title(this.Machine);

    /// <summary>
    /// With no local store, the copy is built from the default usage value.
    /// </summary>
    public string LocalConversationsUsage =>
        LocalConversationsCopy.Usage(this.local?.Usage ?? default, this.Machine);

    /// <summary>Gates the Clear action: an empty pile has nothing to clear.</summary>
    public bool CanClearLocalConversations => (this.local?.Usage.Conversations ?? 0) > 0;

    public string ClearLocalConfirmTitle => LocalConversationsCopy.ConfirmTitle(this.Machine);

    public string ClearLocalConfirmBody => LocalConversationsCopy.ConfirmBody(this.Machine);

    public bool ConfirmingClearLocal { get => this.confirmingClearLocal; private set => Set(ref this.confirmingClearLocal, value); }

    public bool IsClearingTranscripts => this.privacy.IsClearing;

    /// <summary>Never toggled mid-wipe.</summary>
    public bool CanToggleSaveTranscripts => !this.privacy.IsClearing;

    public string? TranscriptsError => this.privacy.LastError;

    public bool HasTranscriptsError => this.privacy.LastError != null;

    public bool ShareUsageData
    {
        get => this.privacy.ShareUsageData;
        set
        {
            // Sharing changes take effect immediately with no confirmation step. Writing back the
            // current value is ignored.
            if (value == this.privacy.ShareUsageData)
            {
                return;
            }
            this.privacy.SetShareUsageData(value);
        }
    }

    public bool ConfirmingDeleteAccount { get => this.confirmingDeleteAccount; private set => Set(ref this.confirmingDeleteAccount, value); }

    public bool IsDeletingAccount => profile.IsDeleting;

    /// <summary>
    /// The label swaps to a progress form while the store's IsDeleting is true.
    /// </summary>
    public string DeleteAccountLabel => profile.IsDeleting ? "Deleting…" : "Delete my account";

    /// <summary>The account deletion's last error, if any.</summary>
    public string? DeleteAccountError => profile.DeleteError;

    public bool HasDeleteAccountError => profile.DeleteError != null;

    /// <summary>
    /// Only the three commands built with a can-execute predicate need re-checking; the others can
    /// always run.
    /// </summary>
    public override void Refresh()
    {
        this.RaiseAll();
        (this.DeleteAccountCommand as RelayCommand)?.RaiseCanExecuteChanged();
        (this.ClearLocalConversationsCommand as RelayCommand)?.RaiseCanExecuteChanged();
        (this.ClearBoothPhotosCommand as RelayCommand)?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The optional sources are subscribed only when present. Unsubscribe mirrors this exactly, so
    /// every handler added here is removed there.
    /// </summary>
    protected override void Subscribe()
    {
        this.privacy.Changed += this.OnStoreChanged;
        this.profile.Changed += this.OnStoreChanged;
        if (this.local != null)
        {
            this.local.Changed += this.OnStoreChanged;
        }
        if (this.BoothPhotos != null)
        {
            this.BoothPhotos.Changed += this.OnStoreChanged;
        }
    }

    protected override void Unsubscribe()
    {
        this.privacy.Changed -= this.OnStoreChanged;
        this.profile.Changed -= this.OnStoreChanged;
        if (this.local != null)
        {
            this.local.Changed -= this.OnStoreChanged;
        }
        if (this.BoothPhotos != null)
        {
            this.BoothPhotos.Changed -= this.OnStoreChanged;
        }
    }
}
