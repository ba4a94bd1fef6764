namespace Cortex.App.Modes;

/// <summary>Each mode's mark, as its pill shows it.</summary>
public static class ModeGlyphs
{
    public const string Talk = "\uE720";
}
