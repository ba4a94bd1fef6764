namespace Cortex.App.Composition;
using Cortex.Core.Desktop.Offline.PhotoBooth;


using Cortex.Windows.PhotoBooth;

/// <summary>Runs the photo booth as an event: opens its window, readies the model, keeps the booth's conversation going, follows the visitors, retries what fails and serves the staff panel.</summary>
public sealed partial class PhotoBoothEventMode
{
    private readonly IPhotoBoothEventHost host;
    private readonly TimeProvider time;
    private readonly Action<Action> ui;
    private readonly Action<string> log;
    private readonly Func<Func<Task>, Task> offUi;
    private CancellationTokenSource? life;
    private ITimer? ticker;
    private ITimer? looker;
    private ITimer? held;
    private DateTimeOffset heldSince;
    private IPhotoBoothWindow? window;
    private IPhotoBoothEventCall? call;
    private IDisposable? modelHold;
    private PhotoBoothVisitors visitors;
    private PhotoBoothSupervisor supervisor;
    private PhotoBoothHealth health;
    private PhotoBoothSpeechServerRestart restart;
    private bool ready;
    private long warmingSince;
    private long cameraAt;
    private long modelAt;
    private long callAt;
    private long warmAgainAt;
    private DateTimeOffset nextHealth;
    private DateTimeOffset nextSpeechServer;
    private (int Total, long FromAt) camera;
    private bool staffOpen;
    private bool mutedByPerson;
    private bool readying;
    private bool looking;
    private int looks;
    private PhotoBoothWarmupTimes times = PhotoBoothWarmupTimes.Default;
    private volatile PhotoBoothSpeechServerMemory speechServer = PhotoBoothSpeechServerMemory.Unknown;

    public PhotoBoothEventMode(IPhotoBoothEventHost host, TimeProvider time, Action<Action> ui, Action<string> log, Func<Func<Task>, Task>? offUi = null)
    {
        this.host = host;
        this.time = time;
        this.ui = ui;
        this.log = log;
        // Without a runner of its own, background work goes to the thread pool.
        this.offUi = offUi ?? (work => Task.Run(work));
        // These are built here so the fields are never null before the first Start. Start replaces
        // them with fresh ones.
        this.visitors = this.NewVisitors();
        this.supervisor = new(time, log);
        this.health = new(time);
        this.restart = new(time);
        // Host events can arrive on any thread, so they are handled through ui. An end request
        // only says goodbye while a visitor has arrived.
        host.EndAsked += () => ui(() =>
        {
            if (this.IsOn && this.visitors.State == PhotoBoothVisit.Arrived)
                this.Goodbye("chat_end");
        });
        host.MuteAsked += muted => ui(() =>
        {
            if (!this.IsOn)
                return;
            // The person's choice is kept so FollowMic can combine it with whether the window is
            // listening.
            this.mutedByPerson = muted;
            this.FollowMic();
        });
    }

    /// <summary>Builds the window when the booth starts.</summary>
    public Func<IPhotoBoothWindow>? NewWindow { get; set; }

    /// <summary>True while the booth runs as an event.</summary>
    public bool IsOn => this.life is not null;

    /// <summary>True while the booth is waiting for the other window to let go of the microphone.</summary>
    public bool IsHeld => this.held is not null;

    /// <summary>Is the internet reachable? <c>true</c> unless set.</summary>
    public Func<bool> Online { get; set; } = () => true;

    /// <summary>Whether to offer an event right now.</summary>
    public Func<bool> Offered { get; set; } = () => true;

    /// <summary>Why the booth cannot start right now; <c>null</c> when it can.</summary>
    public Func<string?> HeldBy { get; set; } = () => null;

    /// <summary>Called when the booth starts, before it takes over.</summary>
    public Action EndTour { get; set; } = () => { };

    /// <summary>Raised after the window opens or closes.</summary>
    public event Action<IPhotoBoothWindow?>? Laid;

    /// <summary>Raised when the booth cannot begin because the model is not on this PC.</summary>
    public event Action<string, long>? Refused;

    /// <summary>Turns the booth into an event. Does nothing when it already is one.</summary>
    public void Start(string why)
    {
        if (this.IsOn)
            return;
        if (this.NewWindow is null || !this.Offered())
        {
            this.log("[photo-booth] event refused why=" + (this.NewWindow is null ? "no_window" : "not_offered"));
            return;
        }
        if (PhotoBoothEvent.Footing(this.host.ModelDownloaded, this.Online()) == PhotoBoothEventFooting.CantBeginHere)
        {
            this.log("[photo-booth] event refused why=needs_model");
            this.Refused?.Invoke(why, this.host.Download.Remaining);
            return;
        }
        var busy = this.HeldBy();
        if (busy is not null)
        {
            // The first refusal starts a timer that calls Start again every HeldRetry. Later calls
            // only check the age, so the booth is held 2 s at a time and gives up at the first
            // retry at or after 2 minutes.
            if (this.held is null)
            {
                this.heldSince = this.time.GetUtcNow();
                this.log("[photo-booth] event held why=" + busy);
                this.held = this.time.CreateTimer(_ => this.ui(() => this.Start(why)), null, HeldRetry, HeldRetry);
            }
            else if (this.time.GetUtcNow() - this.heldSince >= HeldMost)
            {
                this.log("[photo-booth] event held gave up why=" + busy + " after_s=" + (long)HeldMost.TotalSeconds);
                this.StopHolding();
            }
            return;
        }
        // The hold timer goes first so it cannot start the booth a second time once it is on.
        this.StopHolding();
        this.EndTour();
        // Each event gets a new token, visitor tracker, supervisor, health count and restart
        // state, so nothing counted carries over from the last event.
        this.life = new();
        this.visitors = this.NewVisitors();
        this.visitors.Step += this.OnStep;
        this.supervisor = new(this.time, this.log);
        this.health = new(this.time);
        this.restart = new(this.time);
        this.nextHealth = this.time.GetUtcNow() + PhotoBoothHealth.Every;
        // Due now, so the first tick reads the speech server's memory.
        this.nextSpeechServer = this.time.GetUtcNow();
        this.staffOpen = false;
        this.log("[photo-booth] event on why=" + why
            + " signed_in=" + (this.host.SignedIn == false ? 0 : 1)
            + " online=" + (this.Online() ? 1 : 0)
            + " restart_script=" + (this.host.RestartScript is null ? 0 : 1));
        // Other models are let go before this booth's window opens and its model is readied.
        this.host.Lock(true);
        this.host.LetOtherModelsGo();
        this.OpenWindow();
        this.ReadyModel();
        this.StartCall();
        this.ticker = this.time.CreateTimer(_ => this.ui(this.Tick), null, TickEvery, TickEvery);
        this.looker = this.time.CreateTimer(_ => this.ui(this.Look), null, LookEvery, LookEvery);
    }

    /// <summary>Stop waiting for the microphone. This does not stop the booth.</summary>
    public void StopHolding()
    {
        this.held?.Dispose();
        this.held = null;
    }

    /// <summary>Shuts the call, unlocks the PC and closes the window. Does nothing when the booth is not an event.</summary>
    public void Stop(string why)
    {
        var life = this.life;
        if (life is null)
            return;
        // The figures are taken before teardown and logged off the UI thread with that snapshot.
        var recoveries = this.supervisor.Recoveries;
        var line = this.health;
        this.offUi(() =>
        {
            this.log(line.Line(recoveries, this.host.Stats()));
            return Task.CompletedTask;
        });
        this.log("[photo-booth] event off why=" + why);
        // Cancelling ends model readying, the restart wait and the caption task that took this
        // token.
        life.Cancel();
        this.life = null;
        this.ticker?.Dispose();
        this.ticker = null;
        this.looker?.Dispose();
        this.looker = null;
        // Unsubscribed so that late visitor steps do not reach a window that is closing.
        this.visitors.Step -= this.OnStep;
        this.HangUp("event_off");
        this.host.DetachChat();
        this.host.Lock(false);
        this.host.DismissBooth();
        this.CloseWindow();
        this.modelHold?.Dispose();
        this.modelHold = null;
        this.host.BoothClosed();
        this.Laid?.Invoke(null);
    }

    /// <summary>The staff panel's button.</summary>
    public void StaffAsked()
    {
        if (!this.IsOn || this.window is not { } open)
            return;
        this.staffOpen = !this.staffOpen;
        if (this.staffOpen)
        {
            // The memory reading lands off the UI thread and may miss this refresh. The next tick
            // refreshes the open panel again.
            this.ReadSpeechServer();
            this.RefreshStaff();
        }
        else
            open.Staff(null);
        this.log("[photo-booth] staff panel " + (this.staffOpen ? "open" : "closed"));
    }
}
