namespace Cortex.App.Shell.Studio.Tour;

/// <summary>The Studio tour's saved state, which the shell carries for the tour's host: the region the tour spotlights now.</summary>
public sealed class StudioTourStore
{
    /// <summary>Raised when the spotlit region changes.</summary>
    public event Action? Changed;

    /// <summary>The region the tour spotlights; null when it spotlights nothing.</summary>
    public StudioTourTarget? Spotlit { get; private set; }

    /// <summary>Spotlights a region, or nothing; the same region again changes nothing.</summary>
    public void Spotlight(StudioTourTarget? target)
    {
        if (Spotlit == target) return;
        Spotlit = target;
        Changed?.Invoke();
    }
}
