using Cortex.Core.CallKey;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Music;
using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Settings;

/// <summary>
/// The desktop control settings the Settings panes, the island, the tray and the offline pages read
/// and write: the switches, the keys and hotkey, the wake word, the desktop method and Vision, the
/// link and the desktop access setup. Changed fires after any of them changes.
/// </summary>
public interface IDesktopControlSettings
{
    event Action? Changed;

    /// <summary>The desktop access check and the task parked behind it; null where there is none.</summary>
    DesktopSetup? Setup { get; }

    string DesktopAccessNote { get; }

    bool ChoosesHandsVisibility { get; }

    HandsVisibility HandsVisibility { get; set; }

    /// <summary>The methods this machine offers; null where the build supports none.</summary>
    DesktopMethodSupport? DesktopMethodSupport { get; }

    /// <summary>The environment variable that pins the method, where one does.</summary>
    string? DesktopMethodForcedBy { get; }

    DesktopMethod DesktopMethod { get; set; }

    VisionStatus? Vision { get; }

    /// <summary>Whether the method switches to Vision once it is ready.</summary>
    bool VisionPending { get; }

    void SetUpVision();

    void CancelVision();

    bool DesktopControlEnabled { get; set; }

    bool AutoRun { get; set; }

    bool ControlApps { get; set; }

    bool WorkOffline { get; set; }

    Task<LocalSpeechPaths> CheckLocalSpeechAsync();

    bool CallKeyEnabled { get; set; }

    bool DictationKeyEnabled { get; set; }

    /// <summary>Whether a quick tap of the dictation key keeps the microphone open.</summary>
    bool HandsFreeEnabled { get; set; }

    /// <summary>The dictation transcript's cleanup row; null where this build has none.</summary>
    IPushToTalkCleanupRow? PushToTalkCleanup { get; }

    /// <summary>The local models' files on this PC, which the cleanup downloads list; null where this build has none.</summary>
    ILocalModelFiles? CleanupModelFiles => null;

    /// <summary>The local model row that downloads the chosen model; null where this build has none.</summary>
    OfflineModelRow? CleanupModel => null;

    bool DesktopModeKeyEnabled { get; set; }

    /// <summary>The keys bound now; null until the control has started and taken them on.</summary>
    TapKeyBinding? TapKeyBinding { get; }

    bool TapKeysMoved { get; }

    void ChooseTapKey(TapKey role, BoundKey key);

    void ResetTapKeys();

    /// <summary>Hands the key sink to the shell (null unhooks it); true where the shell's own window catches the keys.</summary>
    bool RecordingTapKey(Action<BoundKey>? onKey);

    IReadOnlyList<string> TapKeyWarnings(TapKey role, BoundKey key);

    /// <summary>The call key's description.</summary>
    string CallKeyInfo => DesktopControlText.CallKeyInfo;

    /// <summary>The dictation key's description.</summary>
    string DictationKeyInfo => DesktopControlText.DictationKeyInfo;

    /// <summary>Why the keys do not work everywhere, where they do not.</summary>
    string? CallKeyNote => null;

    /// <summary>Whether desktop mode is on now.</summary>
    bool DesktopModeOn => false;

    HotkeyChord Hotkey { get; }

    /// <summary>False while another app holds the chord.</summary>
    bool HotkeyActive { get; }

    HotkeyRebindResult TryRebindHotkey(HotkeyChord chord);

    bool WakeWordAvailable { get; }

    bool WakeWordEnabled { get; set; }

    bool WakeWordListening { get; }

    string WakeWordStatus { get; }

    /// <summary>The system settings page the wake word needs, and its title.</summary>
    (string Uri, string Label)? WakeWordSettingsLink { get; }

    string? WakeWordModelStatus { get; }

    int PastRunCount { get; }

    string PrimaryProject { get; set; }

    MusicService? MusicService { get; set; }

    string ModelPlan { get; set; }

    LinkState Link { get; }

    /// <summary>Turns the main switches off and clears the run history and the link.</summary>
    void StartOver();
}
