namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// What an event's booth call reports back beyond its own events: whether it may keep photos,
/// that it overheard someone, each turn's first-audio time, a voice that failed and each verdict
/// of the judge.
/// </summary>
/// <param name="PhotosAllowed">Whether the booth may save a photo now (false when the disk is full).</param>
/// <param name="Overheard">Speech was heard in the room, finished or not.</param>
/// <param name="Turned">A reply turn played: its first audio in ms after the person stopped (null when none came) and how often playback ran dry.</param>
/// <param name="VoiceFailed">The booth's voice could not be made; the reason.</param>
public sealed record PhotoBoothEventHooks(
    Func<bool> PhotosAllowed,
    Action Overheard,
    Action<long?, int> Turned,
    Action<string> VoiceFailed)
{
    /// <summary>A judge verdict came back (flagged or not) or none came in time (null), and how long it took in ms.</summary>
    public Action<bool?, long>? Judged { get; init; }
}
