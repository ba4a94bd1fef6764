namespace Cortex.App.Shell.Studio.Tour;

/// <summary>The Studio tour's saved state, which the shell carries for the tour's host.</summary>
public sealed class StudioTourStore
{
}
