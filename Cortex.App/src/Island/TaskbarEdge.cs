namespace Cortex.App.Island;

/// <summary>The monitor edge the taskbar stands on.</summary>
public enum TaskbarEdge
{
    Bottom,
    Top,
    Left,
    Right,
}
