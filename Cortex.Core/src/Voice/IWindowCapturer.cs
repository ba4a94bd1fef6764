namespace Cortex.Core.Voice;

/// <summary>Pictures the window the person is working in, as a JPEG no larger than asked.</summary>
public interface IWindowCapturer
{
    /// <summary>The front window as a JPEG within the bounds; null when there is nothing to picture.</summary>
    Task<byte[]?> CaptureAsync(int maxWidth, int maxHeight, CancellationToken ct);
}
