using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// <summary>Visibility from a flag or a text, for bindings.</summary>
public static class Show
{
    public static Visibility If(bool shown) => shown ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility IfNot(bool hidden) => If(!hidden);

    public static Visibility IfText(string? text) => If(!string.IsNullOrEmpty(text));

    public static Visibility IfEmpty(string? text) => If(string.IsNullOrEmpty(text));
}
