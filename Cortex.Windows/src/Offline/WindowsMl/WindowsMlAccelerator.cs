namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>
/// Which Windows ML build the offline model uses on this PC: the first installed build whose
/// accelerator a host could reach, NPU builds before GPU ones. Found by <see cref="RefreshAsync"/>.
/// </summary>
public sealed class WindowsMlAccelerator(WindowsMlModelStore store, IWindowsMlLauncher launcher, Action<string> log)
{
    private readonly object gate = new();
    private WindowsMlFiles? found;
    private CancellationTokenSource? refreshing;

    /// <summary>The build found at the last refresh; null when none was usable.</summary>
    public WindowsMlFiles? Files()
    {
        lock (gate) return found;
    }

    /// <summary>Looks again at what is installed and which accelerators answer; a new refresh cancels the last.</summary>
    public async Task RefreshAsync()
    {
        CancellationTokenSource mine;
        lock (gate)
        {
            refreshing?.Cancel();
            refreshing = mine = new CancellationTokenSource();
        }
        WindowsMlFiles? usable = null;
        try
        {
            var reachable = new Dictionary<WindowsMlDevice, bool>();
            foreach (var variant in store.Installed())
            {
                if (!reachable.TryGetValue(variant.Device, out var answers))
                {
                    answers = await WindowsMlEngine.ProbeAsync(launcher, log, mine.Token,
                        "probe_" + variant.Device.ToString().ToLowerInvariant()).ConfigureAwait(false);
                    reachable[variant.Device] = answers;
                }
                if (answers)
                {
                    usable = new WindowsMlFiles(variant, store.Directory(variant));
                    break;
                }
            }
        }
        catch (OperationCanceledException)
        {
            return;
        }
        lock (gate)
        {
            if (ReferenceEquals(refreshing, mine))
            {
                found = usable;
                refreshing = null;
            }
        }
        log("[winml] accelerator " + (usable is null ? "none" : usable.Variant.Id));
    }

    /// <summary>Stops a refresh in flight.</summary>
    public void Cancel()
    {
        lock (gate)
        {
            refreshing?.Cancel();
            refreshing = null;
        }
    }
}
