/*
 * Maps values to Visibility for function bindings: IfNot shows on false, IfText shows a non-empty
 * string, and IfEmpty shows a null or empty string.
 */
using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// <summary>Visibility from a value, for the views' function bindings.</summary>
public static class Show
{
    public static Visibility IfNot(bool value) => value ? Visibility.Collapsed : Visibility.Visible;

    public static Visibility IfText(string? value) => string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;

    public static Visibility IfEmpty(string? value) => string.IsNullOrEmpty(value) ? Visibility.Visible : Visibility.Collapsed;
}
