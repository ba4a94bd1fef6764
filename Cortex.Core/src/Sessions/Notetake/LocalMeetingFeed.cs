using Cortex.Core.Audio;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// One side of a meeting recorded on this PC as a capture source: the session pushes that side's
/// frames in (the microphone's after the echo is taken out), and whatever hears the side listens.
/// Starting and stopping it only opens and closes the way through; the devices are the session's.
/// </summary>
public sealed class LocalMeetingFeed : IAudioCaptureSource
{
    volatile bool open;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    public Task StartAsync(CancellationToken ct)
    {
        open = true;
        return Task.CompletedTask;
    }

    public Task StopAsync()
    {
        open = false;
        return Task.CompletedTask;
    }

    /// <summary>Passes one frame, with its peak level, to the listener while open.</summary>
    public void Push(ReadOnlyMemory<byte> frame, double level)
    {
        if (open) Captured?.Invoke(frame, level);
    }

    public ValueTask DisposeAsync()
    {
        open = false;
        Captured = null;
        return ValueTask.CompletedTask;
    }
}
