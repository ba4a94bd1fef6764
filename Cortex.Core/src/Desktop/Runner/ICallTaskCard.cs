using Cortex.Wire.Desktop;

namespace Cortex.Core.Desktop.Runner;

/// <summary>A desktop task's card in the call, as the runner sees it.</summary>
public interface ICallTaskCard
{
    /// <summary>Whether the person can see the call's card for task <paramref name="callId"/> in <paramref name="phase"/> now.</summary>
    Task<bool> ShowsAsync(string callId, DesktopTaskPhase phase);
}
