namespace Cortex.Core.Desktop.Observer;

/// <summary>
/// Hosts the live observer, which keeps the accessibility tree's map of the front window ready
/// while desktop mode is on.
/// </summary>
public sealed class ObserverHost
{
}
