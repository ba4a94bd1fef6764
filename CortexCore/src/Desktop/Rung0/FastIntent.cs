namespace Cortex.Core.Desktop.Rung0;

/// <summary>One desktop step the fast path can take without a model.</summary>
public abstract record FastIntent;

/// <summary>Copy the selected text.</summary>
public sealed record CopyText : FastIntent;

/// <summary>Act on a window (move, close, switch to).</summary>
public sealed record ControlWindow : FastIntent;
