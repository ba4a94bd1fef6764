using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// Visibility from a plain value, for x:Bind function bindings and code.
public static class Show
{
    public static Visibility If(bool shown) => shown ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility IfNot(bool hidden) => hidden ? Visibility.Collapsed : Visibility.Visible;

    public static Visibility IfText(string? text) => string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;

    public static Visibility IfEmpty(string? text) => string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Collapsed;
}
