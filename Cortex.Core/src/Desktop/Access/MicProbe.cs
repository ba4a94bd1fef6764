using Cortex.Core.Audio;

namespace Cortex.Core.Desktop.Access;

/// <summary>
/// Opens the shared microphone for a moment through its arbiter, as a call would, and closes it
/// again: whether the microphone can be opened, or access to it is off.
/// </summary>
public sealed class MicProbe
{
    private readonly MicArbiter _mic;

    private MicProbe(MicArbiter mic) => _mic = mic;

    public static MicProbe For(MicArbiter mic) => new(mic);

    public async Task<MicProbeResult> ProbeAsync(CancellationToken ct)
    {
        var lease = _mic.Lease(MicRole.Call);
        try
        {
            await lease.StartCaptureAsync(ct).ConfigureAwait(false);
            return new MicProbeResult(true, false, null);
        }
        catch (UnauthorizedAccessException)
        {
            return new MicProbeResult(false, true, null);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            return new MicProbeResult(false, false, e.Message);
        }
        finally
        {
            await lease.DisposeAsync().ConfigureAwait(false);
        }
    }
}
