using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Cortex.App.Island;
using Cortex.App.Shared;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Music;
using Cortex.Wire.Desktop;

namespace Cortex.App.Settings;

/// <summary>
/// Backs the Settings ➜ Desktop Control pane: desktop control and auto-run,
/// each behind its own consent, the desktop access check, the desktop method
/// and the Vision model, the hotkey and tap keys, the Hey Cortex wake word,
/// and the music service and model plan choices.
/// </summary>
public sealed class DesktopControlSettingsViewModel : ObservableObject
{
    private readonly IDesktopControlSettings _settings;
    private readonly Action<string> _openUri;
    private readonly bool _showsAdvanced;
    private PendingConsent _pendingConsent;
    private bool _capturingHotkey;
    private string? _hotkeyMessage;
    private bool _confirmingStartOver;
    private bool _visionAsked;
    private Action<Action>? _post;

    /// <summary>Raised when the user asks to see the past runs.</summary>
    public event Action? PastRunsRequested;

    /// <summary>The desktop methods offered on this machine; none where the build supports none.</summary>
    private IReadOnlyList<DesktopMethodChoice> Offered() =>
        _settings.DesktopMethodSupport is { } support ? DesktopMethodChoices.Offered(support) : [];

    /// <summary>Whether the pane shows its advanced settings.</summary>
    public bool ShowsAdvanced => _showsAdvanced;

    public DesktopControlSettingsViewModel(IDesktopControlSettings settings, Action<string> openUri, bool showsAdvanced = false)
    {
        _settings = settings;
        _openUri = openUri;
        _showsAdvanced = showsAdvanced;
        ConfirmConsentCommand = new RelayCommand(ConfirmConsent, () => HasPendingConsent);
        // Nothing needs reverting on cancel, because a gated switch only ever shows the stored
        // value.
        CancelConsentCommand = new RelayCommand(() => PendingConsentKind = PendingConsent.None);
        BeginRebindCommand = new RelayCommand(() =>
        {
            IsCapturingHotkey = true;
            HotkeyMessage = "Press the new shortcut…";
        });
        CancelRebindCommand = new RelayCommand(() =>
        {
            IsCapturingHotkey = false;
            HotkeyMessage = null;
        });
        PastRunsCommand = new RelayCommand(() => PastRunsRequested?.Invoke());
        OpenMicrophoneSettingsCommand = new RelayCommand(() =>
            _openUri("ms-settings:privacy-microphone"));
        OpenWakeWordSettingsCommand = new RelayCommand(
            () =>
            {
                // Item1 of the link is what gets opened. Item2 is its title, shown by
                // WakeWordSettingsLinkTitle.
                if (_settings.WakeWordSettingsLink is { } link)
                    _openUri(link.Item1);
            },
            () => _settings.WakeWordSettingsLink is not null);
        StartOverCommand = new RelayCommand(() => ConfirmingStartOver = true);
        ConfirmStartOverCommand = new RelayCommand(() =>
        {
            // Starting over can change anything the pane shows, so the whole pane is re-read after
            // it.
            _settings.StartOver();
            ConfirmingStartOver = false;
            Refresh();
        });
        CancelStartOverCommand = new RelayCommand(() => ConfirmingStartOver = false);
        CheckDesktopAccessCommand = new RelayCommand(
            () => _ = RunSetupAsync(resume: false),
            () => CanCheckDesktopAccess);
        ContinueSetupTaskCommand = new RelayCommand(
            () => _ = RunSetupAsync(resume: true),
            () => CanContinueSetupTask);
        DiscardSetupTaskCommand = new RelayCommand(() => _settings.Setup?.DiscardTask());
        // Download it now, or cancel the one in flight.
        VisionActionCommand = new RelayCommand(() =>
        {
            // Only a running download is cancelled. Every other phase, including Failed behind
            // "Try again", asks for set-up again. Refresh then re-reads the line and action for
            // the new phase.
            if (_settings.Vision is { Phase: VisionPhase.Downloading })
                _settings.CancelVision();
            else
                _settings.SetUpVision();

            Refresh();
        });
    }

    /// <summary>Whether there is a desktop setup to check.</summary>
    public bool HasDesktopSetup => _settings.Setup is not null;

    /// <summary>The diagnosis line, shown while the check runs or once it has found desktop access unavailable; withheld otherwise.</summary>
    public string? DesktopAccessStatus
    {
        get
        {
            var setup = _settings.Setup;
            // Status is withheld when there is no setup. It is also withheld when no check is
            // running and access is not known to be unavailable, which covers both an unknown
            // answer and an available one.
            if (setup is null || (!setup.IsChecking && setup.Access is not { Available: false }))
                return null;

            return setup.Status;
        }
    }

    public bool HasDesktopAccessStatus => DesktopAccessStatus is not null;

    /// <summary>
    /// A stored setup error outranks everything. Otherwise, when access is not known unavailable,
    /// the text depends on the switch: the desktop access note when control is on, a prompt to turn
    /// it on when it is off. An unavailable answer shows its own detail.
    /// </summary>
    public string? DesktopAccessDetail =>
        setupError ?? (_settings.Setup?.Access is not { Available: false } access
            ? _settings.DesktopControlEnabled ? _settings.DesktopAccessNote : "Turn on Desktop Control first."
            : access.Detail);

    public bool HasDesktopAccessDetail => !string.IsNullOrEmpty(DesktopAccessDetail);

    /// <summary>
    /// With no setup, null == false is false, so the check button stays disabled.
    /// </summary>
    public bool CanCheckDesktopAccess => _settings.Setup?.IsChecking == false;

    public bool HasSetupTask => _settings.Setup?.PendingGoal is not null;

    public string? SetupTaskGoal => _settings.Setup?.PendingGoal;

    public bool CanContinueSetupTask
    {
        // Continuing needs all three together: a ready setup, no check running and a parked goal.
        get { var setup = _settings.Setup; return setup is { IsReady: true, IsChecking: false, PendingGoal: not null }; }
    }

    public ICommand CheckDesktopAccessCommand { get; }

    public ICommand ContinueSetupTaskCommand { get; }

    public ICommand DiscardSetupTaskCommand { get; }

    /// <summary>Runs the check, or continues the parked task behind it. The check throwing must not strand the buttons on "Checking…".</summary>
    private async Task RunSetupAsync(bool resume)
    {
        var setup = _settings.Setup;
        // Without a setup there is nothing to run. While one is checking, a second request returns
        // at once rather than starting another check.
        if (setup is null || setup.IsChecking)
            return;

        try
        {
            // Cleared first, so the alert the user was shown does not outlive
            // the attempt that has just changed everything under it.
            setupError = null;

            if (resume)
                await setup.ContinueAsync();
            else
                await setup.CheckAsync();
        }
        catch (Exception)
        {
            setupError = "The task could not continue. Check desktop access and try the task again.";
        }
        finally
        {
            // Refresh runs on every path, so CanCheckDesktopAccess and CanContinueSetupTask are
            // re-queried after both success and failure.
            Refresh();
        }
    }

    // ---- Card 2 · Desktop Control ----

    public ICommand ConfirmConsentCommand { get; }

    public ICommand CancelConsentCommand { get; }

    public ICommand BeginRebindCommand { get; }

    public ICommand CancelRebindCommand { get; }

    public ICommand PastRunsCommand { get; }

    public ICommand OpenMicrophoneSettingsCommand { get; }

    public ICommand OpenWakeWordSettingsCommand { get; }

    public ICommand StartOverCommand { get; }

    public ICommand ConfirmStartOverCommand { get; }

    public ICommand CancelStartOverCommand { get; }

    // Hands — whether the reach-in is wanted at all, and how it should look.
    // Only shown where the user has a say (see ChoosesHandsVisibility).

    public bool ChoosesHandsVisibility => _settings.ChoosesHandsVisibility;

    public bool IsHandsShowMe
    {
        get => Hands(HandsVisibility.ShowMe);
        set => SetHands(HandsVisibility.ShowMe, value);
    }

    public bool IsHandsGhost
    {
        get => Hands(HandsVisibility.Ghost);
        set => SetHands(HandsVisibility.Ghost, value);
    }

    public bool IsHandsOff
    {
        get => Hands(HandsVisibility.Off);
        set => SetHands(HandsVisibility.Off, value);
    }

    private bool Hands(HandsVisibility visibility) => _settings.HandsVisibility == visibility;

    // A toggle group clears one choice as the next is made, so every choice
    // is raised again once the new one is stored.
    private void SetHands(HandsVisibility visibility, bool chosen)
    {
        // Only the choice being turned on acts. The group also sends false to the choice it
        // clears, and that is ignored. For example, moving from ShowMe to Ghost sends
        // IsHandsShowMe = false, which does nothing, then IsHandsGhost = true, which stores Ghost
        // and raises all three.
        if (!chosen || _settings.HandsVisibility == visibility)
            return;

        _settings.HandsVisibility = visibility;

        Raise(nameof(IsHandsShowMe));
        Raise(nameof(IsHandsGhost));
        Raise(nameof(IsHandsOff));
    }

    /// <summary>Which display the orb is placed on. Null where there is none to choose; the row is withheld there rather than being shown dead.</summary>
    public OrbPin? OrbPin { get; init; }

    public bool ShowsOrbPin => OrbPin is not null;

    public IReadOnlyList<string> OrbPinChoices => OrbPin?.Choices().Select(c => c.Title).ToList() ?? [];

    public string OrbPinChoice
    {
        get => OrbPin?.Current().Title ?? string.Empty;
        set
        {
            // An unknown title, or no OrbPin, leaves the placement alone.
            var match = OrbPin?.Choices().FirstOrDefault(c => c.Title == value);
            if (OrbPin is null || match is null)
                return;

            OrbPin.Set(match.DisplayId);

            Raise(nameof(OrbPinChoice));
        }
    }

    /// <summary>Re-reads the orb's display choices and placement, for when they change elsewhere.</summary>
    public void ReflectOrbPin()
    {
        Raise(nameof(OrbPinChoices));
        Raise(nameof(OrbPinChoice));
    }

    /// <summary>Which shortcuts the assistant is offered. Withheld where the build supports none of them, so the row cannot be switched to something that was never going to happen.</summary>
    public bool ShowsMethod => _settings.DesktopMethodSupport is not null;

    public IReadOnlyList<string> MethodChoices => Offered().Select(choice => choice.Title).ToList();

    /// <summary>What the highlighted shortcut is and what is true of it — the control's accessibility description.</summary>
    public string MethodDetail => CurrentMethod()?.Detail ?? string.Empty;

    /// <summary>Why a shortcut this machine cannot give is withheld, on a machine where one was expected.</summary>
    public string? MethodUnavailable => _settings.DesktopMethodSupport?.Unavailable;

    public bool HasMethodUnavailable => !string.IsNullOrEmpty(MethodUnavailable);

    /// <summary>The setting the environment has pinned, where one has — the row stays, stating it, rather than being hidden because the user cannot change it.</summary>
    public string? MethodForced => _settings.DesktopMethodForcedBy is { } name ? DesktopControlText.MethodForced(name) : null;

    public bool HasMethodForced => MethodForced is not null;

    public string MethodChoice
    {
        get => CurrentMethod()?.Title ?? string.Empty;
        set
        {
            // Choices are matched by title, so an unknown title is ignored and a repeated title
            // picks the first.
            var match = Offered().FirstOrDefault(choice => choice.Title == value);
            if (match is null || match.Method == _settings.DesktopMethod)
                return;

            // Remembered once the user has picked Vision, so its download is
            // offered from then on.
            if (match.Method == DesktopMethod.Vision)
                _visionAsked = true;

            _settings.DesktopMethod = match.Method;
            Raise(nameof(MethodChoice));
            Raise(nameof(MethodDetail));
            // The Vision rows depend on the method choice and on _visionAsked, so they are raised
            // with it.
            Raise(nameof(VisionLine));
            Raise(nameof(HasVisionLine));
            Raise(nameof(VisionAction));
            Raise(nameof(HasVisionAction));
        }
    }

    /// <summary>What the Vision model is doing — offered, or downloading and how far. Null once it is installed and ready, or where there is no Vision status at all.</summary>
    public string? VisionLine
    {
        get
        {
            var vision = _settings.Vision;
            return vision?.Phase switch
            {
                VisionPhase.Ready or null => null,

                VisionPhase.NotInstalled => DesktopControlText.VisionNotInstalled(vision.Bytes) + PendingNote,

                VisionPhase.Downloading => DesktopControlText.VisionDownloading(vision.Fraction) + PendingNote,

                VisionPhase.Verifying => "Checking the download…" + PendingNote,

                VisionPhase.Failed => vision.Reason ?? "The download stopped. Try again to pick up where it left off.",

                _ => vision.Reason
            };
        }
    }

    /// <summary>
    /// Phases ordered before NotInstalled appear only once _visionAsked is set. A null phase gives
    /// a null VisionLine, so the row stays hidden whatever the ordering test says.
    /// </summary>
    public bool HasVisionLine => ShowsMethod && !string.IsNullOrEmpty(VisionLine)
        // The phases before NotInstalled show only once the user has picked Vision.
        && (_visionAsked || _settings.Vision?.Phase is not < VisionPhase.NotInstalled);

    /// <summary>The one thing the user can do about the download, named for what it means. Null where there is nothing to act on.</summary>
    public string? VisionAction => _settings.Vision?.Phase switch
    {
        VisionPhase.NotInstalled => "Set up",
        VisionPhase.Downloading => "Cancel",

        // A failure is not a verdict: the partial download resumes, so "Try
        // again" is the honest offer rather than a second "Download".
        VisionPhase.Failed => "Try again",
        _ => null
    };

    public bool HasVisionAction => ShowsMethod && VisionAction is not null;

    public ICommand VisionActionCommand { get; }

    private string PendingNote => _settings.VisionPending
        ? " The assistant switches to Vision when it's ready."
        : string.Empty;

    /// <summary>The shortcut the assistant is using — the setting is always either a real one or Auto, never anything the build cannot do.</summary>
    private DesktopMethodChoice? CurrentMethod()
    {
        var support = _settings.DesktopMethodSupport;
        // With no method support there is no current choice, and MethodChoice reads as empty.
        return support is null ? null : DesktopMethodChoices.Of(_settings.DesktopMethod, support);
    }

    public bool DesktopControlEnabled
    {
        get => _settings.DesktopControlEnabled;
        set => SetGated(value, _settings.DesktopControlEnabled, PendingConsent.DesktopControl,
            on => _settings.DesktopControlEnabled = on);
    }

    public bool AutoRun
    {
        get => _settings.AutoRun;
        set => SetGated(value, _settings.AutoRun, PendingConsent.AutoRun, on => _settings.AutoRun = on);
    }

    /// <summary>Whether desktop mode is currently holding the run without asking — said where the auto-run switch is, so turning that switch off cannot look like having stopped anything. Read off the settings rather than kept beside them.</summary>
    public bool AutoRunHeldByDesktopMode => _settings.DesktopModeOn;

    private void SetGated(bool requested, bool current, PendingConsent consent, Action<bool> apply)
    {
        // Re-raised whatever changed, so a switch reverted by ignored consent
        // snaps back to what it is.
        if (requested == current)
        {
            Raise(consent == PendingConsent.AutoRun ? nameof(AutoRun) : nameof(DesktopControlEnabled));
            return;
        }

        // Turning a gated switch on never applies it here. It only opens the consent prompt, and
        // ConfirmConsent applies it. Turning it off applies at once and needs no consent.
        if (requested)
            PendingConsentKind = consent;
        else
            apply(false);

        // The raise reads the stored value back. So flipping AutoRun on shows it off again until
        // the prompt is confirmed: requested true, current false, the pending kind becomes
        // AutoRun, and the getter still returns false.
        Raise(consent == PendingConsent.AutoRun ? nameof(AutoRun) : nameof(DesktopControlEnabled));
    }

    public PendingConsent PendingConsentKind
    {
        get => _pendingConsent;
        private set
        {
            // Set returns false when the kind is unchanged, and then none of the dependent text or
            // the command state is raised.
            if (!Set(ref _pendingConsent, value)) return;

            Raise(nameof(HasPendingConsent));
            ((RelayCommand)ConfirmConsentCommand).RaiseCanExecuteChanged();
            Raise(nameof(ConsentTitle));
            Raise(nameof(ConsentMessage));
            Raise(nameof(ConsentConfirm));
        }
    }

    public bool HasPendingConsent => _pendingConsent != PendingConsent.None;

    public string ConsentTitle => _pendingConsent switch
    {
        PendingConsent.DesktopControl => DesktopControlText.ControlConsentTitle,
        PendingConsent.AutoRun => "Run scripts without asking?",
        _ => string.Empty
    };

    public string ConsentMessage => _pendingConsent switch
    {
        PendingConsent.DesktopControl => DesktopControlText.ControlConsentMessage,
        PendingConsent.AutoRun => "The assistant will run desktop scripts as soon as it writes them, and carry out a multi-step task without showing you the plan first. "
            + "A generated script still cannot use shell commands, admin rights, keystrokes, terminals, file writes or deletion, "
            + "and the assistant will still stop and ask before doing anything consequential the plan did not already spell out. "
            + "You can turn this off at any time.",
        _ => string.Empty
    };

    public string ConsentConfirm => _pendingConsent switch
    {
        PendingConsent.DesktopControl => "Turn on Desktop Control",
        PendingConsent.AutoRun => "Turn on auto-run",
        _ => string.Empty
    };

    private void ConfirmConsent()
    {
        switch (_pendingConsent)
        {
            case PendingConsent.DesktopControl:
                _settings.DesktopControlEnabled = true;
                break;
            case PendingConsent.AutoRun:
                _settings.AutoRun = true;
                break;
        }
        // The switch is written before the pending kind is cleared. A None kind writes nothing but
        // still clears and refreshes.
        PendingConsentKind = PendingConsent.None;
        Refresh();
    }

    public string HotkeyDisplay => _settings.Hotkey.Display;

    public bool IsCapturingHotkey
    {
        get => _capturingHotkey;
        private set => Set(ref _capturingHotkey, value);
    }

    public string? HotkeyMessage
    {
        // A message set here, such as the capture prompt or an error, wins. With none set, the
        // warning appears only while the hotkey is inactive.
        get => _hotkeyMessage ?? (_settings.HotkeyActive
            ? null
            : DesktopControlText.HotkeyInactive(HotkeyDisplay));
        private set
        {
            if (Set(ref _hotkeyMessage, value))
                Raise(nameof(HasHotkeyMessage));
        }
    }

    public bool HasHotkeyMessage => !string.IsNullOrEmpty(HotkeyMessage);

    /// <summary>Applies a chord captured by the view; the result decides what the capture panel shows next.</summary>
    public HotkeyRebindResult SubmitChord(HotkeyChord chord)
    {
        // A chord that arrives outside capture is answered Invalid and never reaches the settings.
        if (!IsCapturingHotkey)
            return HotkeyRebindResult.Invalid;

        var result = _settings.TryRebindHotkey(chord);
        switch (result)
        {
            // Only a successful rebind ends capture. Every other result keeps the panel open with
            // a message.
            case HotkeyRebindResult.Rebound:
                IsCapturingHotkey = false;
                HotkeyMessage = null;
                Raise(nameof(HotkeyDisplay));
                break;
            case HotkeyRebindResult.ChordTaken:
                HotkeyMessage = "That shortcut is taken.";
                break;
            case HotkeyRebindResult.UnsupportedKey:
                HotkeyMessage = "Use a letter, number, function key or Space.";
                break;
            // Invalid and any result not named above fall here.
            default:
                HotkeyMessage = "Add Ctrl, Alt or Win to the key.";
                break;
        }

        return result;
    }

    // Keys — the call, dictation and desktop-mode keys, each switched on its own.

    public bool CallKeyEnabled
    {
        get => _settings.CallKeyEnabled;
        set
        {
            if (_settings.CallKeyEnabled == value) return;
            _settings.CallKeyEnabled = value;
            Raise(nameof(CallKeyEnabled));
        }
    }

    public bool DictationKeyEnabled
    {
        get => _settings.DictationKeyEnabled;
        set
        {
            if (_settings.DictationKeyEnabled == value) return;
            _settings.DictationKeyEnabled = value;
            Raise(nameof(DictationKeyEnabled));
        }
    }

    // What the dictation key is called in this build.
    public string DictationKeyToken => _settings.TapKeyBinding?.Dictation.Label ?? "Right Alt";

    public bool DesktopModeKeyEnabled
    {
        get => _settings.DesktopModeKeyEnabled;
        set
        {
            if (_settings.DesktopModeKeyEnabled == value) return;
            _settings.DesktopModeKeyEnabled = value;
            Raise(nameof(DesktopModeKeyEnabled));
        }
    }

    /// <summary>The recording row for the keys; record and clear go through it.</summary>
    private TapKeyRecorder? _keys;

    /// <summary>
    /// The recorder is built once, on first use. It raises every text that names the keys after a
    /// key is recorded or cleared.
    /// </summary>
    public TapKeyRecorder Keys => _keys ??= new TapKeyRecorder(_settings, RaiseKeyWords);

    /// <summary>Re-raises every description that names the keys, after a key is recorded or cleared.</summary>
    private void RaiseKeyWords()
    {
        Raise(nameof(CallKeyInfo));
        Raise(nameof(DictationKeyInfo));
        Raise(nameof(DictationKeyToken));
        Raise(nameof(DesktopModeKeyInfo));
    }

    public string DesktopModeKeyInfo => TapKeyCopy.For(
        "Tap the right Shift key on its own to let the assistant act on this computer without asking, "
        + "and tap it again to stop. With no call up, it starts one in desktop mode. "
        + "Shift with a letter or a click works as before.",
        _settings.TapKeyBinding);

    /// <summary>The call key's description, with the keys named as this build binds them.</summary>
    public string CallKeyInfo => TapKeyCopy.For(_settings.CallKeyInfo, _settings.TapKeyBinding);

    public string DictationKeyInfo => TapKeyCopy.For(_settings.DictationKeyInfo, _settings.TapKeyBinding);

    public string? CallKeyNote => _settings.CallKeyNote;

    public bool HasCallKeyNote => !string.IsNullOrEmpty(_settings.CallKeyNote);

    public string LinkText => DesktopControlText.LinkStatus(_settings.Link);

    public Tone LinkTone => DesktopControlText.LinkTone(_settings.Link);

    public bool ControlApps
    {
        get => _settings.ControlApps;
        set
        {
            if (_settings.ControlApps == value) return;
            _settings.ControlApps = value;
            Raise(nameof(ControlApps));
        }
    }

    /// <summary>The wake word's label.</summary>
    public string WakeWordLabel => DesktopControlText.WakeWordLabel("Hey Cortex");

    public string WakeWordHint => "Keeps the microphone on";

    public string WakeWordInfo => DesktopControlText.WakeWordInfo("Hey Cortex");

    public bool WakeWordAvailable => _settings.WakeWordAvailable;

    public bool WakeWordEnabled
    {
        get => _settings.WakeWordEnabled;
        set
        {
            if (_settings.WakeWordEnabled == value) return;
            _settings.WakeWordEnabled = value;
            Raise(nameof(WakeWordEnabled));
        }
    }

    public string WakeWordStatus => _settings.WakeWordStatus;

    public bool HasWakeWordStatus => !string.IsNullOrEmpty(_settings.WakeWordStatus);

    public Tone WakeWordStatusTone => _settings.WakeWordListening ? Tone.Success : Tone.Secondary;

    /// <summary>The settings link's title — withheld while there is no link, so the link does not appear where there is nothing to follow.</summary>
    public string? WakeWordSettingsLinkTitle => _settings.WakeWordSettingsLink?.Item2;

    public bool HasWakeWordSettingsLink => _settings.WakeWordSettingsLink is not null;

    /// <summary>The wake word model's status, where there is one.</summary>
    public string? WakeWordModelStatus => _settings.WakeWordModelStatus;

    public bool HasWakeWordModelStatus => !string.IsNullOrEmpty(_settings.WakeWordModelStatus);

    /// <summary>The number of past runs, as text.</summary>
    public string PastRunCount => _settings.PastRunCount.ToString();

    /// <summary>The default code folder.</summary>
    public string PrimaryProject
    {
        get => _settings.PrimaryProject;
        set
        {
            if (_settings.PrimaryProject == value)
                return;

            _settings.PrimaryProject = value;
            Raise(nameof(PrimaryProject));
            Raise(nameof(HasPrimaryProject));
        }
    }

    public bool HasPrimaryProject => _settings.PrimaryProject.Length > 0;

    /// <summary>The music service menu's choices, "Not set" first.</summary>
    public static readonly IReadOnlyList<string> MusicChoiceNames =
    [
        "Not set",
        MusicServices.DisplayName(Cortex.Core.Desktop.Music.MusicService.IHeartRadio),
        MusicServices.DisplayName(Cortex.Core.Desktop.Music.MusicService.Spotify)
    ];

    public IReadOnlyList<string> MusicChoices => MusicChoiceNames;

    /// <summary>The chosen music service by its menu name.</summary>
    public string MusicChoice
    {
        get => MusicChoiceName(_settings.MusicService);
        set
        {
            var service = MusicChoiceFor(value);
            if (_settings.MusicService == service)
                return;

            _settings.MusicService = service;
            Raise(nameof(MusicChoice));
        }
    }

    /// <summary>A music service's menu name; "Not set" where none is chosen.</summary>
    public static string MusicChoiceName(Cortex.Core.Desktop.Music.MusicService? service) => service switch
    {
        Cortex.Core.Desktop.Music.MusicService.SpotifyLegacy => MusicServices.DisplayName(Cortex.Core.Desktop.Music.MusicService.Spotify),
        { } asked => MusicServices.DisplayName(asked),
        _ => "Not set"
    };

    public static MusicService? MusicChoiceFor(string name) => MusicServices.FromDisplayName(name);

    /// <summary>The model plan menu's choices.</summary>
    public static readonly IReadOnlyList<string> ModelPlanChoiceNames =
    [
        "Thorough (Opus)",
        "Fast (Sonnet + Haiku)"
    ];

    public IReadOnlyList<string> ModelPlanChoices => ModelPlanChoiceNames;

    /// <summary>The active plan, by its menu name.</summary>
    public string ModelPlanChoice
    {
        get => ModelPlanChoiceName(_settings.ModelPlan);
        set
        {
            var plan = ModelPlanFor(value);
            if (_settings.ModelPlan == plan)
                return;

            _settings.ModelPlan = plan;
            Raise(nameof(ModelPlanChoice));
        }
    }

    /// <summary>A plan's menu name; any plan but the thorough one reads as fast.</summary>
    public static string ModelPlanChoiceName(string plan) =>
        ModelPlans.OrDefault(plan) == "a" ? "Thorough (Opus)" : "Fast (Sonnet + Haiku)";

    /// <summary>The plan identifier behind a menu name; any name but the thorough one picks the fast plan.</summary>
    public static string ModelPlanFor(string name) => name == "Thorough (Opus)" ? "a" : "b";

    /// <summary>Whether the destructive start-over step has been asked but not yet confirmed.</summary>
    public bool ConfirmingStartOver
    {
        get => _confirmingStartOver;
        private set => Set(ref _confirmingStartOver, value);
    }

    /// <summary>
    /// This opens the same prompt from outside the pane. The switch itself still changes only
    /// through ConfirmConsent.
    /// </summary>
    public void RequestConsent(PendingConsent kind) => PendingConsentKind = kind;

    /// <summary>The setup owning the desktop access check, watched so its answer appears without reopening.</summary>
    private DesktopSetup? _watchedSetup;

    /// <summary>The alert the last check replaced its diagnosis with, cleared on the next attempt.</summary>
    private string? setupError;

    /// <summary>Raises this pane's state changes through whatever dispatcher the caller chooses.</summary>
    public void Start(Action<Action> post)
    {
        // A second Start is ignored until Stop, so the first dispatcher stays and the handlers are
        // never added twice.
        if (_post is not null)
            return;

        _post = post;
        _settings.Changed += OnSettingsChanged;

        // The setup present at Start is kept, so Stop unhooks the same instance it hooked even if
        // Setup has changed since.
        _watchedSetup = _settings.Setup;
        if (_watchedSetup is not null)
            _watchedSetup.Changed += OnSettingsChanged;

        Refresh();
    }

    public void Stop()
    {
        // Stop without Start does nothing.
        if (_post is null)
            return;

        _settings.Changed -= OnSettingsChanged;

        if (_watchedSetup is not null)
            _watchedSetup.Changed -= OnSettingsChanged;

        _watchedSetup = null;
        _post = null;
    }

    /// <summary>
    /// Changes may arrive from any thread and are passed through the caller's dispatcher. After
    /// Stop, _post is null and late events are dropped.
    /// </summary>
    private void OnSettingsChanged() => _post?.Invoke(Refresh);

    /// <summary>Everything this pane renders from, re-read in one pass for when it is opened or a state change arrives.</summary>
    public void Refresh()
    {
        // The command enabled states are raised here too, since they follow the setup's phase and
        // the wake word link.
        RaiseAll();
        ((RelayCommand)CheckDesktopAccessCommand).RaiseCanExecuteChanged();
        ((RelayCommand)ContinueSetupTaskCommand).RaiseCanExecuteChanged();
        ((RelayCommand)OpenWakeWordSettingsCommand).RaiseCanExecuteChanged();
    }

}
