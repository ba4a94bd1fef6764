namespace Cortex.Windows.Shell;

/// <summary>
/// The debug window's way to the echo reference: the recording of the session that played last,
/// opened in whatever Windows has for it.
/// </summary>
public sealed class EchoReferenceOpener
{
    /// <summary>The recording to open; null when the last session left none.</summary>
    public string? Reference { get; set; }

    /// <summary>Opens <see cref="Reference"/>; false when there is none or Windows could not open it.</summary>
    public bool Open() => Reference is { } path && File.Exists(path) && BrowserLauncher.Open(new Uri(path));
}
