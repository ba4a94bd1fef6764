using System.Globalization;
using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Pages.Personalize.Leaves;

/// The leaves' function bindings.
public static class Leaf
{
    /// Shown only when there is text.
    public static Visibility IfSome(string? text) => string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;

    /// A small-caps label: the text in upper case, the same under every user locale.
    public static string Upper(string? text) => (text ?? string.Empty).ToUpper(CultureInfo.GetCultureInfo("en-US"));

    /// The brush of the first key when the condition holds, else of the second.
    public static Brush Picked(bool condition, string whenTrue, string whenFalse) => Ink.Resource(condition ? whenTrue : whenFalse);
}
