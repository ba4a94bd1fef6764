namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>What the booth's staff panel shows: the event's counts and timings, the PC's memory and disk, what failed and what is down, and the panel's notes.</summary>
/// <param name="Uptime">How long the event has run.</param>
/// <param name="Visitors">Visits begun.</param>
/// <param name="Photos">Photos taken.</param>
/// <param name="Shared">Photos shared to the wall.</param>
/// <param name="Recoveries">Parts that came back after failing.</param>
/// <param name="FirstAudioP50">Median ms from the person's last word to the booth's first sound; null before any turn.</param>
/// <param name="FirstAudioP95">The same at the 95th percentile.</param>
/// <param name="AvailableMb">Physical memory free, in MB.</param>
/// <param name="FreeDiskMb">Disk space free where the photos are kept, in MB.</param>
/// <param name="LastErrors">The latest failures, oldest first.</param>
/// <param name="Downs">The parts down now.</param>
/// <param name="PreviewPath">Where the camera's preview frame is written.</param>
/// <param name="Warning">A note for the staff, or null.</param>
/// <param name="Restarted">What the speech server restarts did, or null where there is no restart script.</param>
/// <param name="Camera">The camera open now, by name.</param>
/// <param name="CanSwitchCamera">Whether there is another camera to switch to.</param>
/// <param name="Judge">What the judge has been doing.</param>
public sealed record PhotoBoothStaffView(
    TimeSpan Uptime,
    int Visitors,
    int Photos,
    int Shared,
    int Recoveries,
    long? FirstAudioP50,
    long? FirstAudioP95,
    long? AvailableMb,
    long? FreeDiskMb,
    IReadOnlyList<string> LastErrors,
    IReadOnlyList<PhotoBoothPart> Downs,
    string PreviewPath,
    string? Warning,
    string? Restarted,
    string? Camera,
    bool CanSwitchCamera,
    string Judge);
