namespace Cortex.App.Shared;

/// Segoe Fluent Icons glyphs the views share.
public static class Glyphs
{
    public const string Close = "\uE711";
    public const string Check = "\uE73E";
    public const string Warning = "\uE7BA";
    public const string Bell = "\uEA8F";
}
