namespace Cortex.Core.Screens;

/// <summary>How one shot went: ok, or the error that stopped it.</summary>
public sealed record ScreenResult(string Id, string Theme, bool Ok, string? Error);
