using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Hands;

/// <summary>One top-level window: its handle, its process, the app's name, its title and where it is.</summary>
public sealed record AtomicWindow(long Handle, int Pid, string App, string Title, AtomicRect Frame);
