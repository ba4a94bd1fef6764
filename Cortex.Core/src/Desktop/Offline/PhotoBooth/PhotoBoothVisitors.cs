namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Follows the people at the booth from what the camera sees and what is heard: a face (with the
/// face gate, one close enough) begins a visit, a moment later the booth greets them, a long quiet
/// brings a nudge, a face gone from the frame is noticed and then taken as leaving, and a visit
/// has a time limit. Each step is raised through <see cref="Step"/>. Not thread-safe: call it from
/// one thread.
/// </summary>
public sealed class PhotoBoothVisitors
{
    /// <summary>How long after a visit begins the booth greets someone who has not spoken.</summary>
    public static readonly TimeSpan GreetAfter = TimeSpan.FromSeconds(1.5);

    /// <summary>How long a visitor may be quiet before a nudge.</summary>
    public static readonly TimeSpan NudgeAfter = TimeSpan.FromSeconds(20);

    /// <summary>How long the face may be out of the frame before that is noticed.</summary>
    public static readonly TimeSpan FaceLostAfter = TimeSpan.FromSeconds(3);

    /// <summary>How long the face may be out of the frame before the visitor counts as gone.</summary>
    public static readonly TimeSpan GoneAfter = TimeSpan.FromSeconds(15);

    /// <summary>The longest a visit lasts.</summary>
    public static readonly TimeSpan VisitMost = TimeSpan.FromMinutes(4);

    private readonly TimeProvider time;
    private readonly bool faceGated;
    private DateTimeOffset idleSince;
    private DateTimeOffset arrivedAt;
    private DateTimeOffset lastFace;
    private DateTimeOffset lastSound;
    private bool engaged;
    private bool greeted;
    private bool nudged;
    private bool faceLost;
    private bool gone;
    private bool timeUp;
    private bool far;
    private bool speaking;

    public PhotoBoothVisitors(TimeProvider time, bool faceGated)
    {
        this.time = time;
        this.faceGated = faceGated;
        this.idleSince = time.GetUtcNow();
    }

    /// <summary>A step of the visit happened.</summary>
    public event Action<PhotoBoothVisitStep>? Step;

    /// <summary>Where the booth is with its visitor.</summary>
    public PhotoBoothVisit State { get; private set; } = PhotoBoothVisit.Idle;

    /// <summary>How many visits have begun.</summary>
    public int Visitors { get; private set; }

    /// <summary>How the last visit ended.</summary>
    public PhotoBoothVisitEnd Ended { get; private set; }

    /// <summary>Whether the last look found someone in the frame (close enough, before a visit begins).</summary>
    public bool InFrame { get; private set; }

    /// <summary>The widest face's share of the picture when it was too far to begin a visit.</summary>
    public double FarShare { get; private set; }

    /// <summary>How long nothing has been heard or said during the visit; zero with no visitor.</summary>
    public TimeSpan Quiet => this.State == PhotoBoothVisit.Idle ? TimeSpan.Zero : this.time.GetUtcNow() - this.lastSound;

    /// <summary>How long the booth has been without a visitor; zero during a visit.</summary>
    public TimeSpan AttractFor => this.State == PhotoBoothVisit.Idle ? this.time.GetUtcNow() - this.idleSince : TimeSpan.Zero;

    /// <summary>What the latest look saw; null when the look failed, which changes nothing.</summary>
    public void Face(PhotoBoothFaces? seen)
    {
        if (seen is null)
            return;
        var now = this.time.GetUtcNow();
        var close = seen.Count > 0 && (!this.faceGated || seen.WidestShare >= PhotoBoothFaceGate.CloseShare);
        if (this.State != PhotoBoothVisit.Idle)
        {
            // Once the visit is on, any face counts: the visitor may step back for the photo.
            this.InFrame = seen.Count > 0;
            if (this.InFrame)
            {
                this.lastFace = now;
                this.faceLost = false;
                this.gone = false;
            }
            return;
        }
        this.InFrame = close;
        if (close)
        {
            this.Begin(now);
            return;
        }
        // A face too far away is reported once, until it comes close or goes.
        var tooFar = seen.Count > 0;
        if (tooFar && !this.far)
        {
            this.FarShare = seen.WidestShare;
            this.far = true;
            this.Step?.Invoke(PhotoBoothVisitStep.FaceFar);
        }
        this.far = tooFar;
    }

    /// <summary>Speech was heard in the room.</summary>
    public void Overheard() => this.Sound();

    /// <summary>A finished line came in: said, or typed at the booth (which begins a visit when none is on).</summary>
    public void Heard(bool typed)
    {
        if (typed && this.State == PhotoBoothVisit.Idle)
            this.Begin(this.time.GetUtcNow());
        this.Sound();
        this.engaged = true;
    }

    /// <summary>The booth started or stopped speaking.</summary>
    public void Speaking(bool speaking)
    {
        this.speaking = speaking;
        this.Sound();
    }

    /// <summary>The booth began its goodbye.</summary>
    public void Leaving()
    {
        if (this.State == PhotoBoothVisit.Arrived)
            this.State = PhotoBoothVisit.Leaving;
    }

    /// <summary>The goodbye is over (or there was none): the visit ends.</summary>
    public void Left()
    {
        if (this.State == PhotoBoothVisit.Idle)
            return;
        // Someone still in the frame is a new face taking over.
        this.Ended = this.InFrame ? PhotoBoothVisitEnd.Overstayed : PhotoBoothVisitEnd.Goodbye;
        this.State = PhotoBoothVisit.Idle;
        this.idleSince = this.time.GetUtcNow();
        this.far = false;
        this.Step?.Invoke(PhotoBoothVisitStep.VisitorEnded);
    }

    /// <summary>
    /// Moves the visit's clocks on: greets, nudges (not while the call is paused for idleness),
    /// notices a face gone and ends an overlong visit (not mid-talk).
    /// </summary>
    public void Tick(bool idlePaused, bool talking)
    {
        var now = this.time.GetUtcNow();
        if (talking || this.speaking)
            this.Sound();
        if (this.State != PhotoBoothVisit.Arrived)
            return;
        if (!this.greeted && !this.engaged && this.InFrame && now - this.arrivedAt >= GreetAfter)
        {
            this.greeted = true;
            this.Raise(PhotoBoothVisitStep.Greet);
        }
        if (this.State == PhotoBoothVisit.Arrived && !this.InFrame)
        {
            var away = now - this.lastFace;
            if (!this.faceLost && away >= FaceLostAfter)
            {
                this.faceLost = true;
                this.Raise(PhotoBoothVisitStep.FaceLost);
            }
            if (this.State == PhotoBoothVisit.Arrived && !this.gone && away >= GoneAfter)
            {
                this.gone = true;
                this.Raise(PhotoBoothVisitStep.Gone);
            }
        }
        if (this.State == PhotoBoothVisit.Arrived && !idlePaused && this.InFrame && !this.nudged && now - this.lastSound >= NudgeAfter)
        {
            this.nudged = true;
            this.Raise(PhotoBoothVisitStep.Nudge);
        }
        if (this.State == PhotoBoothVisit.Arrived && !talking && !this.timeUp && now - this.arrivedAt >= VisitMost)
        {
            this.timeUp = true;
            this.Raise(PhotoBoothVisitStep.TimeUp);
        }
    }

    private void Begin(DateTimeOffset now)
    {
        this.State = PhotoBoothVisit.Arrived;
        this.Visitors++;
        this.arrivedAt = this.lastFace = this.lastSound = now;
        this.engaged = this.greeted = this.nudged = this.faceLost = this.gone = this.timeUp = this.far = false;
        this.Raise(PhotoBoothVisitStep.Began);
    }

    /// <summary>Something was heard or said: the quiet starts over, and so may a nudge.</summary>
    private void Sound()
    {
        this.lastSound = this.time.GetUtcNow();
        this.nudged = false;
    }

    private void Raise(PhotoBoothVisitStep step) => this.Step?.Invoke(step);
}
