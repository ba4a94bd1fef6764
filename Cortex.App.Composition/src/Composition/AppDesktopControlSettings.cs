using Cortex.App.PushToTalk;
using Cortex.App.Settings;
using Cortex.Core.CallKey;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Music;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.WakeWord;
using Cortex.Windows.Shell;
using Cortex.Windows.WakeWord;

namespace Cortex.App.Composition;

/// <summary>
/// The desktop control settings of the running app, over its services: the switches, the tap
/// keys (their switches and keys in the settings store, the hook set again through
/// <c>reflectTapKeys</c> after each change), the hotkey, the wake word, the link. Changed fires
/// after any of them changes.
/// </summary>
public sealed class AppDesktopControlSettings : IDesktopControlSettings, IDisposable
{
    private const string AutoRunKey = "desktop.auto_run";
    private const string ControlAppsKey = "desktop.control_apps";
    private const string HandsVisibilityKey = "desktop.hands_visibility";
    internal const string MethodKey = "desktop.method";
    private const string PrimaryProjectKey = "desktop.primary_project";
    private const string MusicServiceKey = "desktop.music_service";
    private const string ModelPlanKey = "desktop.model_plan";
    private const string WakeWordKey = "wake_word.enabled";

    private readonly AppServices services;
    private readonly GlobalHotkey? hotkey;
    private readonly Action<string> log;
    private readonly Action reflectTapKeys;
    private readonly Func<string?> callKeyNote;
    private readonly TapKeyBindingPreference keys;
    private WakeWordListener? wakeWord;
    private IPushToTalkCleanupRow? cleanup;

    /// <param name="hotkey">The main window's hotkey.</param>
    /// <param name="reflectTapKeys">Sets the tap-key hook to the switches and keys now saved.</param>
    /// <param name="callKeyNote">Why the keys do not work, when Windows refused them.</param>
    public AppDesktopControlSettings(AppServices services, GlobalHotkey? hotkey, Action<string> log,
        Action reflectTapKeys, Func<string?> callKeyNote)
    {
        this.services = services;
        this.hotkey = hotkey;
        this.log = log;
        this.reflectTapKeys = reflectTapKeys;
        this.callKeyNote = callKeyNote;
        keys = new TapKeyBindingPreference(services.KeyValues, WindowsKeys.Defaults);
        services.WorkOffline.Changed += Raise;
        services.DesktopControlChanged += Raise;
        services.Setup.Changed += Raise;
        services.Link.StateChanged += OnLink;
        services.Vision.Changed += Raise;
    }

    public event Action? Changed;

    /// <summary>Whether the settings page is recording a new tap key, when the tap keys must not act.</summary>
    public bool IsRecordingTapKey { get; private set; }

    /// <summary>The push-to-talk cleanup row the dictation settings show.</summary>
    public IPushToTalkCleanupRow? PushToTalkCleanup => cleanup;

    /// <summary>The local models' files, as the offline model row downloads them.</summary>
    public ILocalModelFiles? CleanupModelFiles => services.OfflineModel.Files;

    public OfflineModelRow? CleanupModel => services.OfflineModel;

    /// <summary>Takes on the wake word: its listener, and the spotter that hears it.</summary>
    public void AttachWakeWord(WakeWordListener listener, SherpaKeywordSpotter spotter)
    {
        wakeWord = listener;
        Raise();
    }

    public void AttachPushToTalkCleanup(PushToTalkCleanupRow row)
    {
        cleanup = row;
        Raise();
    }

    /// <summary>The tap keys were set or refused: the page reads the note again.</summary>
    public void CallKeyChanged() => Raise();

    public DesktopSetup? Setup => services.Setup;

    public string DesktopAccessNote => services.Setup.Status ?? "";

    public bool ChoosesHandsVisibility => true;

    public HandsVisibility HandsVisibility
    {
        get => Enum.TryParse<HandsVisibility>(services.KeyValues.GetString(HandsVisibilityKey), out var saved)
            ? saved
            : HandsVisibility.BehindYourWindows;
        set => Put(HandsVisibilityKey, value.ToString());
    }

    /// <summary>The element index (the accessibility tree) runs here, and Automatic reads it first.</summary>
    public DesktopMethodSupport? DesktopMethodSupport { get; } = new(IndexByDefault: true);

    public string? DesktopMethodForcedBy => null;

    public DesktopMethod DesktopMethod
    {
        get => Enum.TryParse<DesktopMethod>(services.KeyValues.GetString(MethodKey), out var saved)
            ? saved
            : DesktopMethod.AskEachTime;
        set => Put(MethodKey, value.ToString());
    }

    /// <summary>UI-TARS's setup: where it stands, and how far its download is.</summary>
    public VisionStatus? Vision => services.Vision.Status;

    /// <summary>Vision is the chosen method and waits on a setup under way or stopped.</summary>
    public bool VisionPending => DesktopMethod is DesktopMethod.Vision or DesktopMethod.SeeAndClick
        && Vision?.Phase is VisionPhase.Downloading or VisionPhase.Verifying or VisionPhase.Failed;

    public void SetUpVision() => _ = services.Vision.SetUpAsync();

    public void CancelVision() => services.Vision.Cancel();

    public bool DesktopControlEnabled
    {
        get => services.DesktopSettings.DesktopControlEnabled;
        set => services.SetDesktopControlEnabled(value);
    }

    public bool AutoRun
    {
        get => services.KeyValues.GetString(AutoRunKey) == "true";
        set => Put(AutoRunKey, value ? "true" : "false");
    }

    public bool ControlApps
    {
        get => services.KeyValues.GetString(ControlAppsKey) == "true";
        set => Put(ControlAppsKey, value ? "true" : "false");
    }

    public bool WorkOffline
    {
        get => services.WorkOffline.IsOn;
        set => services.WorkOffline.IsOn = value;
    }

    public Task<LocalSpeechPaths> CheckLocalSpeechAsync() => services.CheckLocalSpeechAsync();

    public bool CallKeyEnabled
    {
        get => new CallKeyPreference(services.KeyValues).Enabled;
        set => SetKey(() => new CallKeyPreference(services.KeyValues).Enabled = value, CallKeyEnabled != value);
    }

    public bool DictationKeyEnabled
    {
        get => new DictationKeyPreference(services.KeyValues).Enabled;
        set => SetKey(() => new DictationKeyPreference(services.KeyValues).Enabled = value, DictationKeyEnabled != value);
    }

    /// <summary>Kept where the push-to-talk controller reads it (<see cref="HandsFreePreference"/>).</summary>
    public bool HandsFreeEnabled
    {
        get => new HandsFreePreference(services.KeyValues).Enabled;
        set => Put(HandsFreePreference.Key, value ? "true" : "false");
    }

    public bool DesktopModeKeyEnabled
    {
        get => new DesktopModeKeyPreference(services.KeyValues).Enabled;
        set => SetKey(() => new DesktopModeKeyPreference(services.KeyValues).Enabled = value, DesktopModeKeyEnabled != value);
    }

    public TapKeyBinding? TapKeyBinding => keys.Binding;

    public bool TapKeysMoved => keys.Moved;

    public void ChooseTapKey(TapKey role, BoundKey key)
    {
        var chosen = keys.Binding.With(role, key);
        SetKey(() => keys.Binding = chosen, chosen != keys.Binding);
    }

    public void ResetTapKeys() => SetKey(keys.Reset, true);

    /// <summary>The shell's own window reads the keys while recording; the hook only pauses.</summary>
    public bool RecordingTapKey(Action<BoundKey>? onKey)
    {
        IsRecordingTapKey = onKey is not null;
        reflectTapKeys();
        return true;
    }

    public IReadOnlyList<string> TapKeyWarnings(TapKey role, BoundKey key) =>
        Cortex.Core.CallKey.TapKeyWarnings.For(key, role, keys.Binding, new WindowsTapKeyUses());

    public string? CallKeyNote => callKeyNote();

    public HotkeyChord Hotkey => hotkey?.Registered ?? HotkeyStore.Load(services.Settings);

    public bool HotkeyActive => hotkey?.Registered is not null;

    /// <summary>Registers the new chord and saves it; a refused chord leaves the old one in force.</summary>
    public HotkeyRebindResult TryRebindHotkey(HotkeyChord chord)
    {
        if (!chord.IsValid)
        {
            return HotkeyRebindResult.Invalid;
        }
        if (hotkey is null)
        {
            return HotkeyRebindResult.UnsupportedKey;
        }
        var before = hotkey.Registered;
        if (!hotkey.Register(chord))
        {
            var taken = hotkey.IsTakenByAnotherApp;
            log(taken ? $"[hotkey] {chord} is taken by another app" : $"[hotkey] {chord} could not be registered");
            if (before is not null)
            {
                hotkey.Register(before);
            }
            return taken ? HotkeyRebindResult.ChordTaken : HotkeyRebindResult.UnsupportedKey;
        }
        HotkeyStore.Save(services.Settings, chord);
        log($"[hotkey] {chord} registered");
        Raise();
        return HotkeyRebindResult.Rebound;
    }

    /// <summary>Whether the wake word's model ships with this copy.</summary>
    public bool WakeWordAvailable =>
        wakeWord is not null && SherpaKwsModel.In(Path.Combine(AppContext.BaseDirectory, "WakeWord")) is not null;

    public bool WakeWordEnabled
    {
        get => services.KeyValues.GetString(WakeWordKey) == "true";
        set
        {
            if (WakeWordEnabled == value)
            {
                return;
            }
            services.KeyValues.SetString(WakeWordKey, value ? "true" : "false");
            if (value)
            {
                wakeWord?.Activate();
            }
            else
            {
                wakeWord?.Deactivate();
            }
            Raise();
        }
    }

    public bool WakeWordListening => wakeWord?.IsListening ?? false;

    public string WakeWordStatus => !WakeWordAvailable
        ? DesktopControlText.WakeWordNotYet
        : WakeWordListening ? DesktopControlText.WakeWordListening : DesktopControlText.WakeWordModelReady;

    /// <summary>The microphone privacy page, which the wake word needs on.</summary>
    public (string Uri, string Label)? WakeWordSettingsLink => ("ms-settings:privacy-microphone", "Microphone privacy settings");

    public string? WakeWordModelStatus => WakeWordAvailable ? DesktopControlText.WakeWordModelReady : null;

    public int PastRunCount => services.RunLog.Lines.Count;

    public string PrimaryProject
    {
        get => services.KeyValues.GetString(PrimaryProjectKey) ?? "";
        set => Put(PrimaryProjectKey, value);
    }

    public MusicService? MusicService
    {
        get => Enum.TryParse<MusicService>(services.KeyValues.GetString(MusicServiceKey), out var saved) ? saved : null;
        set
        {
            if (MusicService == value)
            {
                return;
            }
            if (value is { } service)
            {
                services.KeyValues.SetString(MusicServiceKey, service.ToString());
            }
            else
            {
                services.KeyValues.Remove(MusicServiceKey);
            }
            Raise();
        }
    }

    public string ModelPlan
    {
        get => ModelPlans.OrDefault(services.KeyValues.GetString(ModelPlanKey));
        set => Put(ModelPlanKey, ModelPlans.OrDefault(value));
    }

    public LinkState Link => services.Link.State;

    /// <summary>Turns the main switches off and lets go of the link.</summary>
    public void StartOver()
    {
        services.SetDesktopControlEnabled(false);
        services.WorkOffline.IsOn = false;
        services.KeyValues.SetString(AutoRunKey, "false");
        services.KeyValues.SetString(ControlAppsKey, "false");
        _ = services.Link.StopAsync();
        log("[settings] desktop control started over");
        Raise();
    }

    public void Dispose()
    {
        services.WorkOffline.Changed -= Raise;
        services.DesktopControlChanged -= Raise;
        services.Setup.Changed -= Raise;
        services.Link.StateChanged -= OnLink;
        services.Vision.Changed -= Raise;
    }

    private void OnLink(LinkState _) => Raise();

    private void Raise() => Changed?.Invoke();

    /// <summary>Saves a value, raising Changed only on a real change.</summary>
    private void Put(string key, string value)
    {
        if (services.KeyValues.GetString(key) == value)
        {
            return;
        }
        services.KeyValues.SetString(key, value);
        Raise();
    }

    /// <summary>A tap-key change: saved, the hook set again, then Changed.</summary>
    private void SetKey(Action save, bool changes)
    {
        if (!changes)
        {
            return;
        }
        save();
        reflectTapKeys();
        Raise();
    }
}
