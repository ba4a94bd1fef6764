namespace Cortex.Core.Desktop.Rung0;

/// <summary>A window on screen with the number shown over it, so a person can name it by that number.</summary>
public sealed record NumberedWindow(int Number, long Handle, string App, string Title, AtomicRect Frame);
