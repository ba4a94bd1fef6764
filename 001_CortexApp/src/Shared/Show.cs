using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// <summary>Visibility from a value, for x:Bind function bindings.</summary>
public static class Show
{
    public static Visibility IfText(string? text) => string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;

    public static Visibility IfEmpty(string? text) => string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility IfNot(bool value) => value ? Visibility.Collapsed : Visibility.Visible;
}
