using Cortex.Core.Desktop.Rung0;

namespace Cortex.Windows.Shell;

/// <summary>Where the other window and Cortex go when laid side by side.</summary>
public sealed record SideBySidePlan(AtomicRect Other, AtomicRect Cortex);
