namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// When the event restarts the speech server with this PC's restart script: only between
/// visitors, when it holds too much memory or has stopped answering, not again soon after a
/// restart, and never again after <see cref="FailuresMost"/> failures in a row.
/// </summary>
public sealed class PhotoBoothSpeechServerRestart
{
    /// <summary>The longest the restart script may run.</summary>
    public static readonly TimeSpan ScriptMost = TimeSpan.FromMinutes(2);

    /// <summary>The longest to wait for the speech server to answer after the script ran.</summary>
    public static readonly TimeSpan AnswerMost = TimeSpan.FromSeconds(90);

    /// <summary>How long the booth must have been without a visitor before a restart.</summary>
    public static readonly TimeSpan QuietFor = TimeSpan.FromSeconds(20);

    /// <summary>The least time between the end of one restart and the start of the next.</summary>
    public static readonly TimeSpan Gap = TimeSpan.FromMinutes(5);

    /// <summary>Failed tries to reach the speech server after which it is restarted.</summary>
    public const int UnansweredTries = 3;

    /// <summary>Restarts failing in a row after which the booth stops restarting.</summary>
    public const int FailuresMost = 3;

    private readonly TimeProvider time;
    private int failures;
    private int restarts;
    private DateTimeOffset? lastAt;
    private PhotoBoothRestartOutcome? last;

    public PhotoBoothSpeechServerRestart(TimeProvider time) => this.time = time;

    /// <summary>Whether a restart is under way.</summary>
    public bool Running { get; private set; }

    /// <summary>Whether restarts failed <see cref="FailuresMost"/> times in a row, so no more are tried.</summary>
    public bool GaveUp { get; private set; }

    /// <summary>An outcome's name for the log.</summary>
    public static string Name(PhotoBoothRestartOutcome outcome) => outcome switch
    {
        PhotoBoothRestartOutcome.Ran => "ran",
        PhotoBoothRestartOutcome.DidNotAnswer => "did_not_answer",
        _ => "failed",
    };

    /// <summary>
    /// Why the speech server should be restarted now, or null: with a script, between visitors
    /// (<paramref name="attractFor"/> at least <see cref="QuietFor"/>), when it is
    /// <paramref name="bloated"/> or was tried <paramref name="attempts"/> times without answering.
    /// </summary>
    public string? Due(bool hasScript, TimeSpan attractFor, bool bloated, int attempts)
    {
        if (!hasScript || this.Running || this.GaveUp || attractFor < QuietFor)
            return null;
        if (this.lastAt is { } at && this.time.GetUtcNow() - at < Gap)
            return null;
        return bloated ? "bloated" : attempts >= UnansweredTries ? "unanswered" : null;
    }

    /// <summary>A restart began.</summary>
    public void Started(string why) => this.Running = true;

    /// <summary>A restart ended with <paramref name="outcome"/>; true when this failure made the booth give up.</summary>
    public bool Finished(PhotoBoothRestartOutcome outcome)
    {
        this.Running = false;
        this.restarts++;
        this.lastAt = this.time.GetUtcNow();
        this.last = outcome;
        if (outcome == PhotoBoothRestartOutcome.Ran)
        {
            this.failures = 0;
            return false;
        }
        this.failures++;
        if (this.GaveUp || this.failures < FailuresMost)
            return false;
        this.GaveUp = true;
        return true;
    }

    /// <summary>What the staff panel says about restarts; null where this PC has no restart script.</summary>
    public string? Shown(bool startingIt)
    {
        if (!startingIt)
            return null;
        if (this.Running)
            return "Restarting the speech server now";
        if (this.lastAt is not { } at || this.last is not { } outcome)
            return "No restarts yet";
        var ago = this.time.GetUtcNow() - at;
        var when = ago.TotalMinutes >= 1 ? $"{(int)ago.TotalMinutes} min ago" : $"{(int)ago.TotalSeconds} s ago";
        var how = outcome switch
        {
            PhotoBoothRestartOutcome.Ran => "it came back",
            PhotoBoothRestartOutcome.DidNotAnswer => "the server didn't answer after it",
            _ => "the script failed",
        };
        return $"{this.restarts} so far; the last {when}, and {how}";
    }
}
