using System.Collections.Generic;
using Cortex.App.Modes;
using Cortex.App.Settings;

namespace Cortex.App.Island;

/// <summary>What is true right now for the island's menus: the switches, desktop mode, dictation,
///   the next call's modes, where the island sits and, while one is going, the call.</summary>
public sealed record IslandMenuState(
    bool AutoRun,
    bool WakeWordEnabled,
    bool WakeWordAvailable,
    string? WakeStatus,
    string? WakeSettingsLinkTitle,
    string WakePhrase,
    bool DesktopModeOn,
    bool DesktopModeTurningOff,
    bool CanStopDictating,
    bool WorkOffline,
    IReadOnlyList<ModeRow>? StartModes,
    bool AtTopEdge,
    IReadOnlyList<IslandMenuDisplay>? Displays,
    string? PinnedDisplayId,
    string? StopTitle,
    IslandCallMenu? Call,
    bool DemoLocked)
{
    /// <summary>The state when nothing provides one: everything off, nothing listed.</summary>
    public static IslandMenuState Unbound { get; } = new(
        false, false, false, null, null, DesktopControlText.WakePhrase, false, false, false, false,
        null, false, null, null, null, null, false);

    /// <summary>The state as the screens' fixtures name it: the wake word's switch (touchless), whether it is
    ///   offered, its status line, settings link and phrase, dictation, and the start modes; the
    ///   rest is off.</summary>
    public IslandMenuState(
        bool Touchless,
        bool OpenOnActivationOffered,
        bool Dictating,
        string? ListeningState,
        string? ListeningLink,
        string ListeningValue,
        bool SoundOn,
        bool CameraOn,
        bool PrivacyAvailable,
        bool DesktopRealMouse,
        IReadOnlyList<ModeRow>? Modes,
        bool ModesAvailable,
        IReadOnlyList<IslandMenuDisplay>? Displays)
        : this(false, Touchless, OpenOnActivationOffered, ListeningState, ListeningLink, ListeningValue,
            false, false, Dictating, false, Modes, false, Displays, null, null, null, false)
    {
        this.SoundOn = SoundOn;
        this.CameraOn = CameraOn;
        this.PrivacyAvailable = PrivacyAvailable;
        this.DesktopRealMouse = DesktopRealMouse;
        this.ModesAvailable = ModesAvailable;
    }

    /// <summary>Whether the assistant's sound is on.</summary>
    public bool SoundOn { get; init; }

    /// <summary>Whether the camera is on.</summary>
    public bool CameraOn { get; init; }

    /// <summary>Whether the privacy controls can be offered.</summary>
    public bool PrivacyAvailable { get; init; }

    /// <summary>Whether desktop mode moves the real mouse.</summary>
    public bool DesktopRealMouse { get; init; }

    /// <summary>Whether modes can be offered.</summary>
    public bool ModesAvailable { get; init; }

    // The orb fills these in on its own copy as its menu opens.
    public IslandCallMenu? Call { get; set; } = Call;
    public IReadOnlyList<IslandMenuDisplay>? Displays { get; set; } = Displays;
    public string? PinnedDisplayId { get; set; } = PinnedDisplayId;
}
