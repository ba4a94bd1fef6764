namespace Cortex.Core.Desktop.Rung0;

/// <summary>The app in front: its process name and its window's title.</summary>
public sealed record FrontApp(string App, string Title);
