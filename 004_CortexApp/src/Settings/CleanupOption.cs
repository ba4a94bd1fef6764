namespace Cortex.App.Settings;

/// <summary>
/// A listed choice, with a Value and a Label.
/// </summary>
public sealed record CleanupOption(string Value, string Label);
