namespace Cortex.Core.Updates;

/// <summary>
/// The app's self-update: checks the source, keeps a downloaded version ready, and restarts into
/// it on request. Changed carries each new state.
/// </summary>
public sealed class UpdateService : IDisposable
{
    /// <summary>How often a started service looks again.</summary>
    public static readonly TimeSpan CheckEvery = TimeSpan.FromHours(6);

    private readonly IUpdateSource source;
    private Timer? timer;

    public UpdateService(IUpdateSource source)
    {
        this.source = source;
        State = source.CanUpdate ? new UpdateState(UpdatePhase.Idle) : UpdateState.Disabled;
    }

    public event Action<UpdateState>? Changed;

    /// <summary>Raised once the ready version has been handed to the installer: the app quits so it can be applied.</summary>
    public event Action? RestartRequested;

    public bool IsEnabled => source.CanUpdate;

    public UpdateState State { get; private set; }

    /// <summary>Does nothing while disabled, busy or already holding a version.</summary>
    public async Task CheckNowAsync()
    {
        if (!State.CanCheck)
            return;
        Move(new UpdateState(UpdatePhase.Checking));
        try
        {
            var version = await source.DownloadNewerAsync(CancellationToken.None).ConfigureAwait(false);
            Move(version is null ? new UpdateState(UpdatePhase.UpToDate) : new UpdateState(UpdatePhase.Ready, version));
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            Move(new UpdateState(UpdatePhase.Failed));
        }
    }

    /// <summary>Checks now and then every <see cref="CheckEvery"/>; does nothing while disabled or already started.</summary>
    public void Start()
    {
        if (IsEnabled && timer is null)
            timer = new Timer(_ => _ = CheckNowAsync(), null, TimeSpan.Zero, CheckEvery);
    }

    /// <summary>Stops the checks.</summary>
    public void Dispose()
    {
        timer?.Dispose();
        timer = null;
    }

    /// <summary>Only a ready version restarts: the installer is told to apply it, then the app is asked to quit.</summary>
    public void RestartToUpdate()
    {
        if (!State.CanRestart)
            return;
        source.ApplyAndRestart();
        RestartRequested?.Invoke();
    }

    private void Move(UpdateState state)
    {
        State = state;
        Changed?.Invoke(state);
    }
}
