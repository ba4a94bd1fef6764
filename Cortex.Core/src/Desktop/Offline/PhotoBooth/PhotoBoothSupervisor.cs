namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// Keeps track of which parts of the booth are down, when each is due for another try (waiting
/// longer after each failed try), how many came back, and the latest failures.
/// </summary>
public sealed class PhotoBoothSupervisor
{
    /// <summary>How many failures <see cref="LastErrors"/> keeps.</summary>
    public const int ErrorsKept = 5;

    private static readonly TimeSpan FirstWait = TimeSpan.FromSeconds(2);
    private static readonly TimeSpan LongestWait = TimeSpan.FromSeconds(30);

    private readonly TimeProvider time;
    private readonly Action<string> log;
    private readonly Dictionary<PhotoBoothPart, Down> downs = new();
    private readonly List<string> errors = new();

    public PhotoBoothSupervisor(TimeProvider time, Action<string> log)
    {
        this.time = time;
        this.log = log;
    }

    /// <summary>How many times a part came back after failing.</summary>
    public int Recoveries { get; private set; }

    /// <summary>The latest failures, oldest first, as "part: why".</summary>
    public IReadOnlyList<string> LastErrors => this.errors.ToList();

    /// <summary>The parts down now, in the order they went down.</summary>
    public IReadOnlyList<PhotoBoothPart> Downs =>
        this.downs.OrderBy(down => down.Value.Since).Select(down => down.Key).ToList();

    /// <summary>What the trouble screen shows: the most basic part that is down, or none.</summary>
    public PhotoBoothTrouble Trouble =>
        this.IsDown(PhotoBoothPart.Display) ? PhotoBoothTrouble.Camera
        : this.IsDown(PhotoBoothPart.Model) ? PhotoBoothTrouble.Engine
        : this.IsDown(PhotoBoothPart.SpeechServer) ? PhotoBoothTrouble.SpeechServer
        : this.IsDown(PhotoBoothPart.Listening) ? PhotoBoothTrouble.Listening
        : this.IsDown(PhotoBoothPart.Voice) ? PhotoBoothTrouble.Voice
        : PhotoBoothTrouble.None;

    /// <summary>Whether <paramref name="part"/> is down.</summary>
    public bool IsDown(PhotoBoothPart part) => this.downs.ContainsKey(part);

    /// <summary>How many times <paramref name="part"/> has been tried again since it went down; 0 while it is up.</summary>
    public int Attempts(PhotoBoothPart part) => this.downs.TryGetValue(part, out var down) ? down.Attempts : 0;

    /// <summary>
    /// <paramref name="part"/> failed. A part that was up goes down and is due for a try shortly;
    /// a part already down keeps its schedule. Every failure is kept in <see cref="LastErrors"/>.
    /// </summary>
    public void Failed(PhotoBoothPart part, string why)
    {
        var now = this.time.GetUtcNow();
        this.errors.Add(Name(part) + ": " + why);
        if (this.errors.Count > ErrorsKept)
            this.errors.RemoveAt(0);
        if (this.downs.ContainsKey(part))
            return;
        this.downs[part] = new Down(now, now + FirstWait, 0);
        this.log("[photo-booth] part down part=" + Name(part) + " why=" + why);
    }

    /// <summary><paramref name="part"/> works; when it was down, that counts as a recovery.</summary>
    public void Recovered(PhotoBoothPart part)
    {
        if (!this.downs.Remove(part, out var down))
            return;
        this.Recoveries++;
        this.log(FormattableString.Invariant(
            $"[photo-booth] part recovered part={Name(part)} attempts={down.Attempts} down_s={(long)(this.time.GetUtcNow() - down.Since).TotalSeconds}"));
    }

    /// <summary>
    /// The parts due for another try now. Each one returned counts a try and is next due after
    /// twice the last wait, up to 30 s.
    /// </summary>
    public IReadOnlyList<PhotoBoothPart> Due()
    {
        var now = this.time.GetUtcNow();
        var due = this.downs.Where(down => down.Value.Next <= now).Select(down => down.Key).ToList();
        foreach (var part in due)
        {
            var down = this.downs[part];
            var attempts = down.Attempts + 1;
            var wait = TimeSpan.FromTicks(Math.Min(LongestWait.Ticks, FirstWait.Ticks << Math.Min(attempts, 10)));
            this.downs[part] = down with { Next = now + wait, Attempts = attempts };
        }
        return due;
    }

    /// <summary>A part's name for the log and the staff panel.</summary>
    public static string Name(PhotoBoothPart part) => part switch
    {
        PhotoBoothPart.SpeechServer => "speech_server",
        _ => part.ToString().ToLowerInvariant(),
    };

    private sealed record Down(DateTimeOffset Since, DateTimeOffset Next, int Attempts);
}
