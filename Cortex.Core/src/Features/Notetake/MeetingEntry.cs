namespace Cortex.Core.Features.Notetake;

/// <summary>Whether a meeting can begin on this computer now, and by which path.</summary>
public enum MeetingEntry
{
    /// <summary>Meetings are not offered here at all.</summary>
    Closed,
    /// <summary>A meeting can begin.</summary>
    Begins,
    /// <summary>A meeting cannot begin right now.</summary>
    Blocked,
    /// <summary>Another session holds what a meeting needs.</summary>
    Busy,
    /// <summary>A meeting is finishing.</summary>
    Ending,
    /// <summary>Same as <see cref="Begins"/>: the tray's name for a meeting that can begin (on the live worker).</summary>
    LiveWorker = Begins,
}
