namespace Cortex.Core.Desktop.Vision;

/// <summary>
/// The setup of the on-device vision model (UI-TARS) used by the Vision method. Disposing it
/// cancels a setup still under way.
/// </summary>
public sealed class VisionSetup : IDisposable
{
    private readonly CancellationTokenSource _setup = new();

    /// <summary>Cancels any setup still running.</summary>
    public void Dispose()
    {
        if (_setup.IsCancellationRequested) return;
        _setup.Cancel();
        _setup.Dispose();
    }
}
