namespace Cortex.App.Shared;

/// <summary>Segoe Fluent Icons glyphs the views share.</summary>
public static class Glyphs
{
    public const string ChevronDown = "\uE70D";
    public const string Headset = "\uE95B";
    public const string Close = "\uE711";
    public const string Check = "\uE73E";
    public const string Warning = "\uE7BA";
    public const string Bell = "\uEA8F";
}
