/*
 * Looks up application resources by key and casts them to the type the caller asks for, so views
 * built in code can share the theme's brushes, styles and sizes.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Theme;

/// <summary>The application's resources by key, for views built in code.</summary>
public static class Res
{
    /// <summary>
    /// The cast fails when the resource under the key is not of type T.
    /// </summary>
    public static T Get<T>(string key) => (T)Application.Current.Resources[key];

    public static Brush Brush(string key) => Get<Brush>(key);

    public static Style Style(string key) => Get<Style>(key);

    public static double Size(string key) => Get<double>(key);

    /// <summary>
    /// Builds a text block from a style key, its text and a brush in one call.
    /// </summary>
    public static TextBlock Text(string style, string text, Brush foreground) =>
        new() { Style = Style(style), Text = text, Foreground = foreground };
}
