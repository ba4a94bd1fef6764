namespace Cortex.Core.Desktop.Capture;

/// <summary>
/// The dictation key as capture sees it: closed while the key is down, open once it is up.
/// Raised and lowered from the host's key filter, read from any thread.
/// </summary>
public sealed class CaptureKeyGate
{
    private volatile bool closed;

    /// <summary>Whether the key is down.</summary>
    public bool IsClosed => closed;

    /// <summary>The key went down.</summary>
    public void KeyDown() => closed = true;

    /// <summary>The key came up.</summary>
    public void KeyUp() => closed = false;
}
