namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Where the booth is with its current visitor.</summary>
public enum PhotoBoothVisit
{
    /// <summary>Nobody there: the attract loop runs.</summary>
    Idle,

    /// <summary>A visitor is at the booth.</summary>
    Arrived,

    /// <summary>The booth is saying goodbye.</summary>
    Leaving,
}

/// <summary>How a visit ended.</summary>
public enum PhotoBoothVisitEnd
{
    /// <summary>The visitor left after the goodbye.</summary>
    Goodbye,

    /// <summary>Someone was still in the frame when the goodbye ended: a new face takes over.</summary>
    Overstayed,
}

/// <summary>A step of a visit, raised by <see cref="PhotoBoothVisitors"/>.</summary>
public enum PhotoBoothVisitStep
{
    /// <summary>A face came close: a visit began.</summary>
    Began,

    /// <summary>The visitor has been there a moment without speaking: greet them.</summary>
    Greet,

    /// <summary>The visitor has been quiet a while: nudge them.</summary>
    Nudge,

    /// <summary>The visitor has left the frame for long: say goodbye.</summary>
    Gone,

    /// <summary>The visit reached its time limit.</summary>
    TimeUp,

    /// <summary>The visitor's face left the frame.</summary>
    FaceLost,

    /// <summary>A face was seen, but too far away to begin a visit.</summary>
    FaceFar,

    /// <summary>The visit is over; the booth is ready for the next person.</summary>
    VisitorEnded,
}
