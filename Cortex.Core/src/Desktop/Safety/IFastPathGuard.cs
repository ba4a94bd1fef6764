using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Safety;

/// <summary>Decides whether the fast path may take a step on what is in front.</summary>
public interface IFastPathGuard
{
    bool Allows(FastIntent intent, FrontApp? front);
}
