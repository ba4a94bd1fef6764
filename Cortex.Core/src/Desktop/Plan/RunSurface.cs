namespace Cortex.Core.Desktop.Plan;

/// <summary>Where a desktop task was asked for.</summary>
public enum RunSurface
{
    /// <summary>Typed (or dictated) into the main window's command bar.</summary>
    CommandBar,
}
