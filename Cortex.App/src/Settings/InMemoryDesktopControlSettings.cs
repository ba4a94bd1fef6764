/*
 * Keeps every desktop-control setting in memory and raises Changed so listeners can re-read it.
 * Most bool and value setters compare first and raise Changed only when the stored value really
 * changes. ResetTapKeys, SetLink and StartOver raise it every time. Plain auto-properties such as
 * Setup, Vision, Link and PastRunCount raise nothing when assigned. Three areas carry their own
 * rules. Hotkey rebinding is checked against TakenChords and UnsupportedKeys. Tap-key warnings are
 * built from the SystemUses table. A switch to SeeAndClick is held back until Vision reports
 * Ready.
 */
using Cortex.Core.CallKey;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Music;
using Cortex.Core.Desktop.Offline;
using Cortex.Wire.Desktop;

namespace Cortex.App.Settings;

public sealed class InMemoryDesktopControlSettings : IDesktopControlSettings
{
    /// <summary>
    /// This is the binding that TapKeysMoved compares against and that ResetTapKeys restores.
    /// </summary>
    public static readonly TapKeyBinding DefaultTapKeys = new(
        new("test", 1, "Right Ctrl"),
        new("test", 2, "Right Alt"),
        new("test", 3, "Right Shift"));

    private bool _desktopControlEnabled;
    private bool _autoRun;
    private bool _controlApps;
    private bool _wakeWordEnabled;
    private bool _workOffline;
    /// <summary>
    /// Only these four key toggles start out on. Every other bool toggle starts off.
    /// </summary>
    private bool _callKeyEnabled = true;
    private bool _dictationKeyEnabled = true;
    private bool _handsFreeEnabled = true;
    private bool _desktopModeKeyEnabled = true;
    private string _primaryProject = string.Empty;
    private string _modelPlan = "b";
    private HandsVisibility _handsVisibility = HandsVisibility.BehindYourWindows;
    private DesktopMethod _desktopMethod = DesktopMethod.AskEachTime;
    private MusicService? _musicService;

    public event Action? Changed;

    public DesktopSetup Setup { get; set; }

    public string DesktopAccessNote { get; set; }

    public IPushToTalkCleanupRow PushToTalkCleanup { get; set; }

    public ILocalModelFiles CleanupModelFiles { get; set; }

    public OfflineModelRow CleanupModel { get; set; }

    public bool ChoosesHandsVisibility { get; set; }

    public DesktopMethodSupport DesktopMethodSupport { get; set; }

    public string DesktopMethodForcedBy { get; set; }

    public VisionStatus Vision { get; set; }

    public bool VisionPending { get; set; }

    /// <summary>How often the installer has been opened; never cleared.</summary>
    public int VisionSetUps { get; private set; }

    public bool DesktopControlEnabled
    {
        get => _desktopControlEnabled;
        set => Set(ref _desktopControlEnabled, value);
    }

    public bool AutoRun
    {
        get => _autoRun;
        set => Set(ref _autoRun, value);
    }

    public bool ControlApps
    {
        get => _controlApps;
        set => Set(ref _controlApps, value);
    }

/// <summary>
/// TapKeyBinding.With builds the new binding. Choosing a key that leaves the binding unchanged
/// raises nothing.
/// </summary>
public void ChooseTapKey(TapKey role, BoundKey key)
    {
        var chosen = TapKeyBinding.With(role, key);
        if (chosen == TapKeyBinding) return;
        TapKeyBinding = chosen;
        Changed?.Invoke();
    }

    public bool IsRecordingTapKey { get; private set; }

    /// <summary>
    /// The method only records whether a key callback was passed, so passing null stops recording.
    /// It returns false in every case.
    /// </summary>
    public bool RecordingTapKey(Action<BoundKey>? onKey)
    {
        IsRecordingTapKey = onKey is not null;
        return false;
    }

    public bool TapKeysMoved => TapKeyBinding != DefaultTapKeys;
    /// <summary>
    /// Restores the defaults and raises Changed even when the binding was already the default.
    /// </summary>
    public void ResetTapKeys()
    {
        TapKeyBinding = DefaultTapKeys;
        Changed?.Invoke();
    }

    public bool WakeWordAvailable => false;

    public bool WakeWordEnabled
    {
        get => _wakeWordEnabled;
        set => Set(ref _wakeWordEnabled, value);
    }

    public bool WakeWordListening => false;
    public string WakeWordStatus => DesktopControlText.WakeWordNotYet;
    public (string Uri, string Label)? WakeWordSettingsLink { get; set; }
    public string? WakeWordModelStatus => null;
    public int PastRunCount { get; set; }

    public bool WorkOffline
    {
        get => _workOffline;
        set => Set(ref _workOffline, value);
    }

    public LocalSpeechPaths LocalSpeech { get; set; }
    public Task<LocalSpeechPaths> CheckLocalSpeechAsync() => Task.FromResult(LocalSpeech);

    /// <summary>
    /// Clears the four main toggles, turns Link off and zeroes the run count. The call-key,
    /// wake-word, model and method settings keep their values. It raises Changed even if nothing
    /// was set before.
    /// </summary>
    public void StartOver()
    {
        _desktopControlEnabled = false;
        _autoRun = false;
        _controlApps = false;
        _workOffline = false;
        Link = LinkState.Off;
        PastRunCount = 0;
        Changed?.Invoke();
    }

    public void SetLink(LinkState link)
    {
        Link = link;
        Changed?.Invoke();
    }

    /// <summary>
    /// Every bool setter here funnels through this method. Assigning the current value is a no-op,
    /// so listeners are not woken for nothing.
    /// </summary>
    private void Set(ref bool field, bool value)
    {
        if (field == value) return;
        field = value;
        Changed?.Invoke();
    }

    // CallKey (IDesktopControlSettings)

    public bool CallKeyEnabled
    {
        get => _callKeyEnabled;
        set => Set(ref _callKeyEnabled, value);
    }

    public bool DictationKeyEnabled
    {
        get => _dictationKeyEnabled;
        set => Set(ref _dictationKeyEnabled, value);
    }

    public bool HandsFreeEnabled
    {
        get => _handsFreeEnabled;
        set => Set(ref _handsFreeEnabled, value);
    }

    public bool DesktopModeKeyEnabled
    {
        get => _desktopModeKeyEnabled;
        set => Set(ref _desktopModeKeyEnabled, value);
    }

    public string PrimaryProject
    {
        get => _primaryProject;
        set
        {
            if (_primaryProject == value) return;
            _primaryProject = value;
            Changed?.Invoke();
        }
    }

    public MusicService? MusicService
    {
        get => _musicService;
        set
        {
            if (_musicService == value) return;
            _musicService = value;
            Changed?.Invoke();
        }
    }

    public string ModelPlan
    {
        get => _modelPlan;
        set
        {
            // The value goes through ModelPlans.OrDefault before the comparison, so both the check
            // and the stored plan use whatever it returns.
            var plan = ModelPlans.OrDefault(value);
            if (_modelPlan == plan) return;
            _modelPlan = plan;
            Changed?.Invoke();
        }
    }

    public HotkeyChord Hotkey { get; private set; } = HotkeyChord.Default;
    public bool HotkeyActive { get; set; } = true;

    /// <summary>
    /// The checks run in order: validity, then unsupported key, then taken chord, and the first
    /// failure is returned. Only a successful rebind stores the chord, turns HotkeyActive on and
    /// raises Changed.
    /// </summary>
    public HotkeyRebindResult TryRebindHotkey(HotkeyChord chord)
    {
        if (!chord.IsValid) return HotkeyRebindResult.Invalid;
        if (UnsupportedKeys.Contains(chord.Key)) return HotkeyRebindResult.UnsupportedKey;
        if (TakenChords.Contains(chord)) return HotkeyRebindResult.ChordTaken;

        Hotkey = chord;
        HotkeyActive = true;
        Changed?.Invoke();
        return HotkeyRebindResult.Rebound;
    }

    public HashSet<HotkeyChord> TakenChords { get; } = [];
    /// <summary>
    /// Key names are compared ignoring case, so "ctrl" and "Ctrl" count as the same unsupported
    /// key.
    /// </summary>
    public HashSet<string> UnsupportedKeys { get; } = new(StringComparer.OrdinalIgnoreCase);

    public TapKeyBinding TapKeyBinding { get; private set; } = DefaultTapKeys;

    // keyed by the key's code
    public Dictionary<int, string> SystemUses { get; } = new();

    /// <summary>
    /// Warnings come from TapKeyWarnings.For, which gets the current binding and a lookup over
    /// SystemUses.
    /// </summary>
    public IReadOnlyList<string> TapKeyWarnings(TapKey role, BoundKey key) =>
        Cortex.Core.CallKey.TapKeyWarnings.For(key, role, TapKeyBinding, new FixedSystemUse(SystemUses));

    private sealed class FixedSystemUse(Dictionary<int, string> uses) : ITapKeySystemUse
    {
        /// <summary>
        /// The role is ignored here. A key whose Code is in the table yields a one-item list with
        /// its use, and any other key yields an empty list.
        /// </summary>
        public IReadOnlyList<string> UsesOf(BoundKey key, TapKey role) =>
            uses.TryGetValue(key.Code, out var use) ? [use] : [];
    }

    public DesktopMethod DesktopMethod
    {
        get => _desktopMethod;
        set
        {
            if (_desktopMethod == value) return;

            // A switch to SeeAndClick only goes through once Vision's phase is Ready. Otherwise
            // the method stays as it was, VisionPending records whether an installer exists and
            // isn't missing, and Changed still fires so the UI can react.
            if (value == DesktopMethod.SeeAndClick && Vision is not { Phase: VisionPhase.Ready })
            {
                VisionPending = Vision is { Phase: not (VisionPhase.NotInstalled or VisionPhase.NoInstaller) };
                // Example: when Vision is in InstallPending or Failed, asking for SeeAndClick sets
                // VisionPending and adds one to VisionSetUps. When Vision is NotInstalled, pending
                // stays false and the count does not move.
                if (VisionPending && Vision is { Phase: VisionPhase.InstallPending or VisionPhase.Failed }) VisionSetUps++;
                Changed?.Invoke();
                return;
            }

            _desktopMethod = value;
            Changed?.Invoke();
        }
    }

    /// <summary>Records the click that opens the installer, fetching nothing.</summary>
    public void SetUpVision()
    {
        VisionSetUps++;
        Changed?.Invoke();
    }

    public void CancelVision()
    {
        // This clears only the pending flag. VisionSetUps keeps its count.
        VisionPending = false;
        Changed?.Invoke();
    }

    public HandsVisibility HandsVisibility
    {
        get => _handsVisibility;
        set
        {
            if (_handsVisibility == value) return;
            _handsVisibility = value;
            Changed?.Invoke();
        }
    }

    public LinkState Link { get; set; } = LinkState.Off;
}
