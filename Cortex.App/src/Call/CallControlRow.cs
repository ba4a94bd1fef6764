namespace Cortex.App.Call;

/// <summary>
/// The call's control row: the mic and sound states and what the fifth place holds, with the words
/// each control says.
/// </summary>
public sealed record CallControlRow(bool MicMuted, bool SoundMuted, bool Composing, FifthControl Fifth)
{
    public const string PhotoUnavailable = "Photos aren't available right now";
    public const string ShareScreenUnavailable = "Screen sharing isn't available right now";
    public const string AddPhoto = "Add a photo";
    public const string CatchUp = "New below · tap to catch up";
    public const string ChooseDevices = "Choose microphone and speaker";
    public const string ComposerPlaceholder = "type a message…";
    public const string CopyTranscript = "Copy transcript";
    public const string EndPill = "End";
    public const string EndPillHelp = "End call";
    public const string OfflineCancel = "Cancel";
    public const string OfflineConfirm = "Confirm";
    public const string SendMessage = "Send message";
    public const string ShareScreen = "Share screen";
    public const string SideMic = "mic";
    public const string StopPlayback = "Stop";

    /// <summary>
    /// A playing clip puts Stop in the fifth place; otherwise the photo when one can be sent, and
    /// the keyboard when not.
    /// </summary>
    public static CallControlRow For(bool micMuted, bool soundMuted, bool composing, bool playingClip,
        bool photoAvailable) =>
        new(micMuted, soundMuted, composing,
            playingClip ? FifthControl.Stop : photoAvailable ? FifthControl.Photo : FifthControl.Keyboard);

    public static string MicValue(bool muted) => muted ? "Off" : "On";

    public static string MicTip(bool muted) => muted ? "Unmute (Ctrl+Alt+M)" : "Mute (Ctrl+Alt+M)";

    public static string SoundValue(bool muted) => muted ? "Off" : "On";

    /// <summary>The sentence announced when the mic key flips the mic.</summary>
    public static string MicSaid(bool muted) => muted ? "Microphone off" : "Microphone on";

    /// <summary>The sentence announced when the sound key flips the sound.</summary>
    public static string SoundSaid(bool muted) => muted ? "Sound off" : "Sound on";
}
