namespace Cortex.App.Shared;

/// <summary>The colour role a status line, badge or button is drawn in.</summary>
public enum Tone
{
    Primary,
    Secondary,
    Tertiary,
    Accent,
    AccentDim,
    Success,
    Warning,
    Danger,
    Destructive,
}
