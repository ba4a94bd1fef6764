using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Core.Desktop.Vision;

/// <summary>
/// The setup of the on-device vision model (UI-TARS) used by the Vision method: its model and projector
/// fetched into the local models' folder (a stopped download picks up where it left off), checked, and the
/// llama.cpp build installed when none is. Disposing it cancels a setup still under way.
/// </summary>
public sealed class VisionSetup : IDisposable
{
    private readonly CancellationTokenSource _setup = new();
    private readonly LocalModelStore _models;
    private readonly ILocalModelFiles _files;
    private readonly PhotoBoothRuntimeStep _runtime;
    private readonly Action<string> _log;
    private readonly object _gate = new();
    private VisionStatus _status;
    private CancellationTokenSource? _running;
    private Task _run = Task.CompletedTask;

    /// <param name="models">The local models' folder, where the Vision server reads the files.</param>
    /// <param name="files">The model's and projector's downloads (<see cref="UiTarsModel.Sources"/>).</param>
    /// <param name="runtime">The llama.cpp build the model runs on, installed when missing.</param>
    /// <param name="log">Diagnostic lines.</param>
    public VisionSetup(LocalModelStore models, ILocalModelFiles files, PhotoBoothRuntimeStep runtime, Action<string>? log = null)
    {
        _models = models;
        _files = files;
        _runtime = runtime;
        _log = log ?? (_ => { });
        _status = OnDisk();
    }

    /// <summary>Raised when the status changes: each phase, and each whole percent of the download.</summary>
    public event Action? Changed;

    public VisionStatus Status
    {
        get { lock (_gate) return _status; }
    }

    /// <summary>Fetches and readies the model, unless it is ready; a call while a setup runs joins it.</summary>
    public Task SetUpAsync()
    {
        lock (_gate)
        {
            if (_running is not null || _status.Phase == VisionPhase.Ready)
                return _run;
            _running = CancellationTokenSource.CreateLinkedTokenSource(_setup.Token);
            _status = new(VisionPhase.Downloading, UiTarsModel.Bytes, 0);
            var stop = _running.Token;
            _run = Task.Run(() => RunAsync(stop));
        }
        Changed?.Invoke();
        return _run;
    }

    /// <summary>Stops a setup under way; what was fetched stays for the next one.</summary>
    public void Cancel()
    {
        lock (_gate) _running?.Cancel();
    }

    /// <summary>Cancels any setup still running.</summary>
    public void Dispose()
    {
        if (_setup.IsCancellationRequested) return;
        _setup.Cancel();
        _setup.Dispose();
    }

    private async Task RunAsync(CancellationToken stop)
    {
        try
        {
            long before = 0;
            foreach (var part in UiTarsModel.Parts)
            {
                var offset = before;
                if (!_files.IsPresent(part))
                    await _files.DownloadAsync(part, new InlineProgress(done => Downloaded(offset + done)), stop).ConfigureAwait(false);
                before += part.Bytes;
            }
            Set(new(VisionPhase.Verifying, UiTarsModel.Bytes, 1));
            foreach (var part in UiTarsModel.Parts)
            {
                if (await _files.VerifyAsync(part, stop).ConfigureAwait(false))
                    continue;
                _files.Remove(part);
                _log($"[vision] setup outcome=damaged file={part.Id}");
                Set(new(VisionPhase.Failed, UiTarsModel.Bytes, Reason: "The download was damaged. Try again."));
                return;
            }
            // The build's own download has no size to count.
            Set(new(VisionPhase.Downloading, UiTarsModel.Bytes));
            if (!_runtime.Present() && !await _runtime.Get(stop).ConfigureAwait(false))
            {
                stop.ThrowIfCancellationRequested();
                _log("[vision] setup outcome=runtime_failed");
                Set(new(VisionPhase.Failed, UiTarsModel.Bytes));
                return;
            }
            Set(OnDisk());
            _log($"[vision] setup outcome={_status.Phase}");
        }
        catch (Exception) when (stop.IsCancellationRequested)
        {
            // A cancel is not a failure: the row offers the setup again.
            _log("[vision] setup outcome=cancelled");
            Set(new(VisionPhase.NotInstalled, UiTarsModel.Bytes));
        }
        catch (Exception e)
        {
            _log($"[vision] setup outcome=failed error={e.GetType().Name}");
            Set(new(VisionPhase.Failed, UiTarsModel.Bytes));
        }
        finally
        {
            lock (_gate)
            {
                _running?.Dispose();
                _running = null;
            }
        }
    }

    /// <summary>Records the bytes fetched, raising Changed when the whole percent moves.</summary>
    private void Downloaded(long done)
    {
        var fraction = Math.Min(1, done / (double)UiTarsModel.Bytes);
        bool moved;
        lock (_gate)
        {
            moved = (int)(fraction * 100) != (int)((_status.Fraction ?? 0) * 100);
            _status = _status with { Fraction = fraction };
        }
        if (moved)
            Changed?.Invoke();
    }

    private void Set(VisionStatus next)
    {
        lock (_gate) _status = next;
        Changed?.Invoke();
    }

    /// <summary>Ready once the Vision server has its files and a build; not installed otherwise.</summary>
    private VisionStatus OnDisk() =>
        new(UiTarsModel.Files(_models) is null ? VisionPhase.NotInstalled : VisionPhase.Ready, UiTarsModel.Bytes);
}
