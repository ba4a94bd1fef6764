namespace Cortex.App.Settings;

/// <summary>
/// A listed choice, with a Value and a Label; a drop-down shows its label.
/// </summary>
public sealed record CleanupOption(string Value, string Label)
{
    public override string ToString() => Label;
}
