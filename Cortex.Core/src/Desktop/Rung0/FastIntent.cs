namespace Cortex.Core.Desktop.Rung0;

/// <summary>One desktop step the fast path can take without a model.</summary>
public abstract record FastIntent;

/// <summary>Copy the selected text.</summary>
public sealed record CopyText : FastIntent;

/// <summary>Act on a window (move, close, switch to).</summary>
public sealed record ControlWindow : FastIntent;

/// <summary>Open an app by the name it has in the Start menu.</summary>
public sealed record OpenApp(string App) : FastIntent;

/// <summary>Snap an app's window to the left or right half of its screen.</summary>
public sealed record SnapWindow(string App, bool Left) : FastIntent;

/// <summary>A task too big for one step: it is handed to the desktop agent, never taken by the fast path.</summary>
public sealed record HandOff(string Goal) : FastIntent;
