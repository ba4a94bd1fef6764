namespace Cortex.App.Shared;

/// <summary>Segoe Fluent Icons glyphs the views share.</summary>
public static class Glyphs
{
    public const string ChevronDown = "\uE70D";
    public const string Headset = "\uE95B";
}
