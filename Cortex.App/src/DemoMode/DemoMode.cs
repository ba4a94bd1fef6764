using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shared.Audio;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop;

namespace Cortex.App.DemoMode;

/// <summary>
/// Whether demo mode is on. It can only be switched on while the flag offers it,
/// and it ends when the flag is turned off.
/// </summary>
public sealed class DemoModeStore : ObservableObject
{
    public const string Flag = "windows_demo_mode";
    public const string OnKey = "demo_mode_on";
    public const string ResumeKey = "demo_mode_resume";

    private readonly IKeyValueStore store;

    private readonly Action<string> log;
    private bool isOn;
    private bool isOffered;
    // Whether the flag has been read; until it is, a saved on waits for it.
    private bool known;

    /// <param name="offered">Whether the flag offers the mode; null while the flags are not fetched yet.</param>
    public DemoModeStore(IKeyValueStore store, bool? offered, Action<string>? log = null, bool canLock = true)
    {
        this.store = store;
        this.log = log ?? (_ => { });
        CanLock = canLock;
        isOffered = offered ?? false;
        known = offered is not null;

        // A saved on comes back at launch only when resume is on and the mode may
        // start now. Anywhere else it starts off.
        var savedOn = store.GetString(OnKey) == "1";
        // This reads and writes the field, not the property, so building the store writes nothing
        // and raises no change. A saved on comes back off when resume is off, the app cannot lock,
        // or the flag is not offered.
        isOn = savedOn && Resumes && CanStart;

        // A saved on that does not resume is cleared, so it cannot come back on
        // a later launch; while the flag is not known yet it is kept for it.
        if (savedOn && !isOn && known)
        {
            // The setter would not clear the key here because the field is already false, so the
            // key is removed directly.
            store.Remove(OnKey);
            this.log($"[demo] off at launch resume={(Resumes ? "on" : "off")} can_lock={canLock} offered={offered}");
        }

        if (isOn)
        {
            this.log("[demo] on at launch");
        }
    }

    /// <summary>
    /// Whether demo mode is on. The state is saved so it can resume after a restart.
    /// </summary>
    public bool IsOn
    {
        get => isOn;
        private set
        {
            if (!Set(ref isOn, value))
            {
                return;
            }

            if (value)
            {
                store.SetString(OnKey, "1");
            }
            else
            {
                store.Remove(OnKey);
            }
        }
    }

    /// <summary>
    /// Whether this app may lock into demo mode at all.
    /// </summary>
    public bool CanLock { get; }

    /// <summary>
    /// Whether Control offers the mode. Turning it off while the mode is on ends
    /// the mode.
    /// </summary>
    public bool IsOffered
    {
        get => isOffered;
        set
        {
            var waited = !known;
            known = true;
            if (Set(ref isOffered, value))
            {
                // CanStart depends on isOffered, so it changes with it. CanLock is fixed at
                // construction.
                Raise(nameof(CanStart));
            }
            else if (!waited)
            {
                return;
            }

            // The first reading of the flag settles a saved on that waited for it.
            if (waited && store.GetString(OnKey) == "1")
            {
                if (Resumes && CanStart)
                {
                    IsOn = true;
                    log("[demo] on at launch");
                    return;
                }

                store.Remove(OnKey);
                log($"[demo] off at launch resume={(Resumes ? "on" : "off")} can_lock={CanLock} offered={value}");
                return;
            }

            // Off while the mode is on stops it.
            if (value || !IsOn)
            {
                return;
            }

            // The setter removes the saved on, so a flag turned off also stops the mode from
            // resuming on the next launch.
            IsOn = false;
            log("[demo] off, flag off");
        }
    }

    /// <summary>Offers the mode as the fetched flags say, read again on the UI thread each time they change.</summary>
    public void OfferBy(Cortex.Core.Flags.FeatureFlagStore flags, Action<Action> ui) =>
        flags.Changed += () => ui(() => IsOffered = flags.IsEnabled(Flag));

    /// <summary>Whether demo mode may be switched on now; off while the flag is off.</summary>
    public bool CanStart => CanLock && isOffered;

    /// <summary>
    /// Whether the mode comes back after a restart. On by default.
    /// </summary>
    public bool Resumes
    {
        // A missing key, or any value other than "0", reads as on. That is why resume defaults to
        // on.
        get => store.GetString(ResumeKey) != "0";
        set
        {
            // This compares with the stored reading, so setting true while the key is missing
            // writes nothing and raises nothing.
            if (value == Resumes)
            {
                return;
            }

            store.SetString(ResumeKey, value ? "1" : "0");
            Raise(nameof(Resumes));
        }
    }

    /// <summary>
    /// Returns true if the mode is already on, without checking CanStart again. Returns false only
    /// when it is off and may not start.
    /// </summary>
    public bool Start()
    {
        if (IsOn)
        {
            return true;
        }

        if (!CanStart)
        {
            return false;
        }

        IsOn = true;
        log("[demo] on");
        return true;
    }

    public void Leave()
    {
        if (!IsOn)
        {
            return;
        }

        IsOn = false;
        log("[demo] off by hold");
    }
}

/// <summary>The words the front shows for one mode.</summary>
public sealed record DemoCardWords(string Title, string Line, string Start);

public static class DemoModeText
{
    public const string Name = "Demo mode";

    public const string HoldToExit = "Hold to exit demo";

    public const string HoldToLeave =
        "Hold for 3 seconds to leave demo mode";

    public const string FrontEyebrow = "AMD Ryzen AI PC · On-device";

    public const string FrontHeadline = "Talk to this laptop.\nIt does the rest.";

    /// <summary>
    /// The no-break space keeps "No" and "cloud" on the same line when the text wraps.
    /// </summary>
    public const string FrontBody =
        "Dictation, meeting notes and a conversational voice agent, running entirely on this laptop. No\u00a0cloud needed.";

    public const string StartDemoMode = "Start demo mode";

    public const string StartTheTour = "Start the tour";

    public const string StartTour = "Start tour (60 s)";

    public const string OnThisPcTitle = "Running on this laptop";

    public const string Ready = "Ready";

    public const string CheckingShort = "Checking";

    public const string NotReady = "Not ready";

    public const string WorkOfflineOff =
        "Work offline is off, so calls use the cloud";

    public const string SignedOutCallsUseTheCloud =
        "Not signed in, so calls use the cloud";

    public const string DesktopControlOffCallsUseTheCloud =
        "Desktop Control is off, so calls use the cloud";

    public const string SpeechToText = "Speech to text";

    public const string TextToSpeech = "Text to speech";

    public const string LanguageModel = "Language model";

    public const string FluxOnNpu = "Deepgram Flux, on the NPU";

    public const string FluxHere = "Deepgram Flux, on this PC";

    public const string AuraHere = "Deepgram Aura, on this PC";

    public const string SpeechServerOff = "Speech server isn’t running";

    public const string CheckingPart = "Checking…";

    public const string NoModel = "Not downloaded";

    public const string WifiLine = "Switch the Wi-Fi off. It still works.";

    public const string CloudSent = "0 KB";

    public const string SentToTheCloud = "Sent to the cloud";

    public const string ToursOff = "The tours aren't available on this PC.";

    public const string Checking = "Checking this PC…";

    public const string SettingsTitle = "Demo mode";

    public const string SettingsCaption =
        "For a booth: the app opens only Home and a Settings page for the microphone, speaker and keys, so visitors can try the tours but can't reach your other settings or your accounts. Start it from the first slide on Home. To leave, press and hold the exit button at the foot of the sidebar for 3 seconds.";

    public const string ResumeTitle = "Back in demo mode after a restart";

    public const string ResumeCaption =
        "If the laptop restarts or the app closes, it opens straight into demo mode again.";

    public const string PageLine =
        "The microphone and speaker every tour uses. Changes save on this laptop.";

    public const string SoundSection = "Sound";

    public const string KeysSection = "Keyboard";

    public const string MicrophoneLine = "What visitors speak into.";

    public const string LevelLine = "Say something. The bar should move.";

    public const string SpeakerLine = "Headphones, or this laptop’s speakers.";

    public const string TestSound = "Test";

    public const string HotkeyLine =
        "Press it in any app to talk, the same as clicking the orb.";

    public const string ChangeShortcut = "Change the keyboard shortcut";

    public const string CallKeyLine =
        "Tap Right Ctrl on its own to start a call, and again to end it.";

    public const string DictationKeyLine =
        "Hold Right Alt to type what you say where the cursor is, and let go to stop.";

    public const string DesktopModeKeyLine =
        "Tap Right Shift to let the assistant act on this laptop without asking, and again to stop.";

    public const string MuteLine =
        "While the assistant is listening, Ctrl+Alt+M mutes the microphone and Ctrl+Alt+S turns its sound off.";

    /// <summary>What a speech model is called in its row: its name, and what it runs on when one is known.</summary>
    public static string ModelOn(string model, string? device) =>
        device is null
            ? $"{model}, on this PC"
            : $"{model}, on the {device}";

    /// <summary>
    /// The start button on every front card reads "Start tour (60 s)".
    /// </summary>
    public static DemoCardWords FrontCard(CortexMode mode) =>
        new(Title(mode), FrontLine(mode), StartTour);

    public static string Title(CortexMode mode) => mode switch
    {
        CortexMode.Dictate => "Dictate anywhere",
        CortexMode.Meeting => "Meeting recorder",
        _ => "Ask, and hear it answer",
    };

    private static string FrontLine(CortexMode mode) => mode switch
    {
        CortexMode.Dictate =>
            "Speak into any app. Rough speech becomes clean, formatted text.",

        CortexMode.Meeting =>
            "Play a real meeting. Get a live transcript, then a summary and action items.",

        _ => "Ask a question out loud and hear the answer spoken back.",
    };

    /// <summary>Why a row cannot start, in the one line the front shows.</summary>
    public static string Missing(CortexMode mode, TourShelf shelf)
    {
        // Takes the first gap that names this mode's tour. When no gap does, the generic line is
        // used.
        var gap = shelf.Gaps
            .FirstOrDefault(gap => Holds(gap, mode));

        return gap is null
            ? $"The {TourName(mode)} tour isn't available on this PC"
            : ModeTourText.Needs([TourName(mode)], gap.Part);
    }

    /// <summary>Whether a gap stops one mode's tour.</summary>
    public static bool Holds(TourGap gap, CortexMode mode) =>
        gap.Tours.Contains(TourName(mode));

    /// <summary>Why a gap that stops every tour is there, in the words the front shows.</summary>
    public static string HoldsEveryTour(TourGap gap) =>
        gap.Part == TourPart.Speech
            ? "The speech server isn't running, so the tours can't start yet."
            : gap.Line;

    /// <summary>
    /// Holds matches these names against TourGap.Tours exactly, so they must match those strings.
    /// Any mode not listed maps to "Coding", while Title maps the same modes to the talk wording.
    /// </summary>
    private static string TourName(CortexMode mode) => mode switch
    {
        CortexMode.Dictate => "Dictation",
        CortexMode.Meeting => "Live audio",
        CortexMode.Talk => "Talk",
        _ => "Coding",
    };
}

/// <summary>
/// One demo mode row: the words, and what Control says the PC can offer.
/// </summary>
public sealed class DemoRowViewModel : ObservableObject
{
    private readonly RelayCommand startCommand;

    private readonly DemoCardWords words;

    private TourOffer? offer;
    private bool checking;
    private string? missing;
    private bool saidOnce;

    public DemoRowViewModel(CortexMode mode, DemoCardWords words, Action<TourOffer> start)
    {
        Mode = mode;
        this.words = words;
        StartCommand = startCommand = new RelayCommand(
            () =>
            {
                // This checks Enabled again when the command runs, because a view may run a
                // command whose CanExecute it has not re-read.
                if (offer is { Enabled: true } chosen)
                {
                    start(chosen);
                }
            },
            // Only an enabled offer can start.
            () => offer?.Enabled ?? false);
    }

    public CortexMode Mode { get; }

    public string Title => words.Title;

    public string Line => words.Line;

    /// <summary>
    /// Whether Control has not answered on this PC yet.
    /// </summary>
    public bool IsChecking => offer is null && checking;

    /// <summary>
    /// Without an offer the row cannot start, whatever the check state.
    /// </summary>
    public bool CanStart => offer?.Enabled ?? false;

    /// <summary>
    /// Why this PC can't run the tour: the offer's reason when Control has answered,
    /// or a line of our own when the check has not come back at all.
    /// </summary>
    public string? Reason => offer?.Reason ?? (offer is not null || checking ? null : missing);

    /// <summary>The row's second line, shown only once: "Checking this PC…" until the answer, then the reason if there is one.</summary>
    public string? Note => !saidOnce
        ? (IsChecking ? "Checking this PC…" : Reason)
        : null;

    /// <summary>Whether the second line has anything to say; an empty automation name is a warning.</summary>
    public bool HasNote => !string.IsNullOrEmpty(Note);

    public string StartText => words.Start;

    /// <summary>What the start button announces; the reason when there is one, the words otherwise.</summary>
    public string StartName
    {
        get
        {
            // Before any offer arrives, the button announces only the title, even while a reason
            // or check is pending.
            if (offer is not { } tour)
            {
                return Title;
            }

            var reason = Reason;
            return string.IsNullOrEmpty(reason)
                ? ModeTourText.StartA11y(tour.Tour.Name)
                : ModeTourText.StartA11y(tour.Tour.Name, reason);
        }
    }

    public ICommand StartCommand { get; }

    public void Show(TourOffer? next, bool isChecking, string? missingWhy = null, bool saidOnce = false)
    {
        // An offer that matches on tour Id, Enabled and Reason counts as unchanged, and the
        // earlier instance stays. The start action then receives that earlier instance.
        if (next?.Tour.Id == offer?.Tour.Id
            && next?.Enabled == offer?.Enabled
            && next?.Reason == offer?.Reason
            && isChecking == checking
            && missingWhy == missing
            && saidOnce == this.saidOnce)
        {
            return;
        }

        offer = next;
        checking = isChecking;
        missing = missingWhy;
        this.saidOnce = saidOnce;
        // The command's CanExecute reads the offer, so it is raised only after the new fields are
        // in place.
        startCommand.RaiseCanExecuteChanged();
        RaiseAll();
    }
}

/// <summary>
/// The settings page in demo mode: the microphone and speaker every tour uses,
/// and the keys that start and stop it, so a visitor can try the tours without
/// leaving the mode. The sound test runs only while the page is shown.
/// </summary>
public sealed class DemoSettingsViewModel : ObservableObject
{
    /// <summary>
    /// These names are raised as strings. A renamed property must be renamed here too, or its
    /// binding stops updating.
    /// </summary>
    private static readonly string[] SoundWords =
    [
        "MicrophoneLine", "MicrophoneWarns", "LevelLine", "LevelWarns",
        "SpeakerLine", "SpeakerWarns",
    ];

    private static readonly string[] KeyWords =
    [
        "HotkeyShown", "HotkeyLine", "HotkeyWarns", "CallKeyLine", "CallKeyWarns",
        "DictationKeyLine", "DesktopModeKeyLine",
    ];

    private readonly ShellViewModel shell;

    /// <summary>The source the keys page was built for.</summary>
    private IDesktopControlSettings keysFrom;
    private DesktopControlSettingsViewModel keys;
    private bool shown;

    public DemoSettingsViewModel(
        ShellViewModel shell,
        AudioDevicesViewModel? sound,
        DemoModeSettingsViewModel restart)
    {
        this.shell = shell;
        Sound = sound;
        Restart = restart;
        // The page is built for the settings the shell holds now. Shown rebuilds it if the shell
        // has swapped them since.
        keysFrom = shell.DesktopControlSettings;
        keys = KeysFor(keysFrom);

        shell.PropertyChanged += OnShellChanged;
        if (sound is not null) sound.PropertyChanged += (_, _) => RaiseEach(SoundWords);
    }

    /// <summary>The page is chosen and the lock is on; before that it stays hidden.</summary>
    public bool IsShown => shell.IsDemoLocked && shell.ShowsDemoSettings;

    public string Title => "Settings";

    public string Line => DemoModeText.PageLine;

    public string SoundSection => DemoModeText.SoundSection;

    public string KeysSection => DemoModeText.KeysSection;

    public string RestartSection => DemoModeText.SettingsTitle;

    public AudioDevicesViewModel? Sound { get; }

    public bool HasSound => Sound is not null;

    public DemoModeSettingsViewModel Restart { get; }

    /// <summary>The keyboard page for this session; the shortcut in it is the one that works.</summary>
    public DesktopControlSettingsViewModel Keys => keys;

    public string MicrophoneLine => Sound?.MicrophoneNote ?? DemoModeText.MicrophoneLine;

    public bool MicrophoneWarns => Sound?.MicrophoneNote is not null;

    public string LevelLine => Sound?.LevelNote ?? DemoModeText.LevelLine;

    public bool LevelWarns => Sound?.LevelNote is not null;

    public string SpeakerLine => Sound?.OutputNote ?? DemoModeText.SpeakerLine;

    public bool SpeakerWarns => Sound?.OutputNote is not null;

    /// <summary>What the shortcut shows, including while it is being changed.</summary>
    public string HotkeyShown =>
        keys.IsCapturingHotkey ? "Press the new shortcut…" : keys.HotkeyDisplay;

    /// <summary>The hotkey's line: the default, or the taken shortcut's message in its place.</summary>
    public string HotkeyLine => HotkeyWarning ?? DemoModeText.HotkeyLine;

    public bool HotkeyWarns => HotkeyWarning is not null;

    private string? HotkeyWarning
    {
        get
        {
            // The page's own "Press the new shortcut…" message is skipped: the
            // capture panel shows it.
            var message = keys.HotkeyMessage;
            // This compares literal text, so the message is skipped only when it matches the text
            // HotkeyShown uses, character for character.
            return message is not null and not "Press the new shortcut…" ? message : null;
        }
    }

    public string CallKeyLine => keys.CallKeyNote ?? Bound(DemoModeText.CallKeyLine);

    public bool CallKeyWarns => keys.HasCallKeyNote;

    public string DictationKeyLine => Bound(DemoModeText.DictationKeyLine);

    public string DesktopModeKeyLine => Bound(DemoModeText.DesktopModeKeyLine);

    public string MuteLine => DemoModeText.MuteLine;

    public void Shown(Action<Action> post)
    {
        if (shown)
        {
            return;
        }

        // The flag makes repeated Shown or Hidden calls no-ops, so Start and Stop on the sound and
        // keys always come in pairs.
        shown = true;
        // The keys page is rebuilt only when the shell holds a different settings instance from
        // the one it was built for. If the instance is the same, the page and its state are kept.
        if (!ReferenceEquals(keysFrom, shell.DesktopControlSettings))
        {
            keysFrom = shell.DesktopControlSettings;
            keys = KeysFor(keysFrom);
            Raise(nameof(Keys));
            RaiseEach(KeyWords);
        }

        Sound?.Start();
        Sound?.SetPanelShown(true);
        keys.Start(post);
    }

    public void Hidden()
    {
        if (!shown)
        {
            return;
        }

        shown = false;

        // Nothing keeps running behind the lock over a settings page nobody sees.
        Sound?.SetPanelShown(false);
        Sound?.Stop();
        // Pending key work and any shortcut capture are cancelled before the keys page stops, so a
        // capture cannot outlive the page.
        keys.Keys.Cancel();
        if (keys.IsCapturingHotkey)
        {
            keys.CancelRebindCommand.Execute(null);
        }
        keys.Stop();
    }

    private DesktopControlSettingsViewModel KeysFor(IDesktopControlSettings settings)
    {
        // Nothing behind the lock reads the keyboard log.
        var viewModel = new DesktopControlSettingsViewModel(settings, _ => { }, showsAdvanced: false);
        viewModel.PropertyChanged += (sender, _) =>
        {
            // The handler stays on pages that have been replaced, so only events from the current
            // page are passed on.
            if (ReferenceEquals(sender, keys))
            {
                RaiseEach(KeyWords);
            }
        };
        return viewModel;
    }

    /// <summary>A key's line, carrying the shortcut the laptop has set rather than a fixed Right Ctrl.</summary>
    private string Bound(string words) =>
        TapKeyCopy.For(words, keysFrom.TapKeyBinding);

    private void RaiseEach(string[] names)
    {
        foreach (var name in names)
        {
            Raise(name);
        }
    }

    private void OnShellChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // IsShown depends only on these two shell properties.
        if (e.PropertyName is nameof(ShellViewModel.ShowsDemoSettings)
            or nameof(ShellViewModel.IsDemoLocked))
        {
            Raise(nameof(IsShown));
        }
    }
}

/// <summary>
/// Work offline as demo mode sets it: on while the mode is on, and back off when
/// it ends, but only where demo mode was the one that turned it on.
/// </summary>
public sealed class DemoWorkOffline
{
    private IKeyValueStore store;

    private Action<string> log;

    /// <summary>Marks that demo mode turned Work offline on.</summary>
    public const string TurnedOnKey = "demo_mode_turned_offline_on";

    /// <summary>Marks that Desktop Control was off when demo mode turned Work offline on.</summary>
    public const string TurnedDesktopControlOnKey = "demo_mode_turned_desktop_control_on";

    public DemoWorkOffline(IKeyValueStore store, Action<string> log)
    {
        this.store = store;
        this.log = log;
    }

    private IDesktopControlSettings? switches;
    private bool demoModeOn;

    /// <summary>Hands over the switch the window reads and writes.</summary>
    public void Attach(IDesktopControlSettings settings)
    {
        switches = settings;
        // Attach replays the latest Follow. A demo state reported at launch, before the switch
        // existed, is applied as soon as the switch is handed over.
        Follow(demoModeOn);
    }

    /// <summary>Follows demo mode; holds the reading from launch until the switch is handed over.</summary>
    public void Follow(bool demoOn)
    {
        demoModeOn = demoOn;

        if (switches is not { } settings)
        {
            return;
        }

        if (demoOn)
        {
            TurnOn(settings);
            return;
        }

        PutBack(settings);
    }

    private void TurnOn(IDesktopControlSettings settings)
    {
        // If Work offline is already on, no mark is written, and leaving demo mode leaves it on.
        // Desktop Control gets no mark in that case either.
        if (settings.WorkOffline)
        {
            return;
        }

        // The mark is kept in the store before the switch changes. A demo that ended across a
        // restart can still put the switch back when Follow(false) comes on the next launch.
        store.SetString(TurnedOnKey, "1");

        // Desktop Control was off as well; it is put back with the rest when
        // demo mode is left.
        if (!settings.DesktopControlEnabled)
        {
            // This is marked only when Desktop Control is off at this moment. On leaving, it is
            // turned off again if it is on by then.
            store.SetString(TurnedDesktopControlOnKey, "1");
        }

        settings.WorkOffline = true;
        log("[demo] work_offline on");
    }

    private void PutBack(IDesktopControlSettings settings)
    {
        // Work offline is put back before Desktop Control. Each is handled only by its own mark.
        PutBack(TurnedOnKey, settings.WorkOffline, () => settings.WorkOffline = false,
            "[demo] work_offline off, put back");
        PutBack(TurnedDesktopControlOnKey, settings.DesktopControlEnabled, () => settings.DesktopControlEnabled = false,
            "[demo] desktop_control off, put back");
    }

    private void PutBack(string key, bool isOn, Action turnOff, string line)
    {
        // A switch without a mark is never touched, so a setting the user chose before demo mode
        // stays as it was.
        if (store.GetString(key) != "1")
        {
            return;
        }

        // If the switch is already off, nothing is turned off, but the mark is still cleared
        // below.
        if (isOn)
        {
            turnOff();
            log(line);
        }

        // The mark is cleared in both cases, so a later Follow(false) changes nothing.
        store.Remove(key);
    }
}
