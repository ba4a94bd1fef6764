namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>One reading of the vision support download.</summary>
public sealed record PhotoBoothDownloadState
{
    /// <param name="Phase">Where the download stands.</param>
    /// <param name="Downloaded">Bytes on disk so far.</param>
    /// <param name="Total">Bytes in all.</param>
    /// <param name="BytesPerSecond">The current rate, when known.</param>
    /// <param name="Remaining">The time still needed, when known.</param>
    /// <param name="Problem">Why it failed, when it did.</param>
    /// <param name="Fetched">Files fetched by this attempt.</param>
    /// <param name="Deletions">Files removed from the disk by the last remove.</param>
    /// <param name="Offline">The attempt found no network.</param>
    public PhotoBoothDownloadState(PhotoBoothDownloadPhase Phase, long Downloaded, long Total,
        long? BytesPerSecond, TimeSpan? Remaining, PhotoBoothDownloadProblem? Problem,
        int Fetched, int Deletions, bool Offline)
    {
        this.Phase = Phase;
        Done = Downloaded;
        this.Total = Total;
        this.BytesPerSecond = BytesPerSecond;
        Left = Remaining;
        this.Problem = Problem;
        this.Fetched = Fetched;
        this.Deletions = Deletions;
        this.Offline = Offline;
    }

    public PhotoBoothDownloadPhase Phase { get; init; }

    /// <summary>Bytes on disk so far.</summary>
    public long Done { get; init; }

    public long Total { get; init; }

    public long? BytesPerSecond { get; init; }

    /// <summary>The time still needed, when known.</summary>
    public TimeSpan? Left { get; init; }

    public PhotoBoothDownloadProblem? Problem { get; init; }

    public int Fetched { get; init; }

    public int Deletions { get; init; }

    public bool Offline { get; init; }

    /// <summary>True while the runtime the models need is being installed; Total and Done are then the runtime's.</summary>
    public bool Runtime { get; init; }

    /// <summary>Bytes still to put on the disk.</summary>
    public long Remaining => Math.Max(0, Total - Done);

    /// <summary>True while the download is asked for or under way.</summary>
    public bool Runs => Phase is PhotoBoothDownloadPhase.Waiting or PhotoBoothDownloadPhase.Working;

    /// <summary>Done over total; null while the total is unknown.</summary>
    public double? Fraction => Total > 0 ? Math.Min(1, Done / (double)Total) : null;
}
