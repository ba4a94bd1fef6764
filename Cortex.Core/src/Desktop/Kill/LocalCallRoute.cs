namespace Cortex.Core.Desktop.Kill;

/// <summary>Whatever answers a call on this PC, by name, and how to stop it.</summary>
public sealed record LocalCallRoute(string Name, Action Stop);
