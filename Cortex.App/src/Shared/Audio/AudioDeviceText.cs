using Cortex.Core.Voice;

namespace Cortex.App.Shared.Audio;

/// <summary>The words the device pickers and device notices show.</summary>
public static class AudioDeviceText
{
    /// <summary>The call notice's action: the same device menu, opened to change the microphone.</summary>
    public const string SwitchMic = "Switch mic";

    public const string Speaker = "Speaker";

    public const string Microphone = "Microphone";

    public const string InputLevel = "Input level";

    public const string OpenSoundSettings = "Open sound settings";

    /// <summary>The speaker test's name, before the speaker's.</summary>
    public const string TestSpeaker = "Play a test sound on";

    /// <summary>The default's own row: it follows the platform's default, named when there is one.</summary>
    public static string DefaultNamed(string? name)
        => name is { Length: > 0 } ? $"Default ({name})" : "Default";

    /// <summary>The call's notice about its microphone, named by device when known; null for any other notice.</summary>
    public static string? Notice(CallNotice? notice) => notice?.Kind switch
    {
        CallNoticeKind.MicSilent => notice.Device is { Length: > 0 } device
            ? $"No sound detected from {device}."
            : "No sound detected from your microphone.",
        _ => null,
    };

    /// <summary>The island's shorter words for the same notice.</summary>
    public static string? IslandNotice(CallNotice? notice) =>
        notice?.Kind == CallNoticeKind.MicSilent ? "No sound detected" : null;
}
