using System.Globalization;
using Cortex.App.Shell.Studio;
using Microsoft.UI.Xaml;

namespace Cortex.App.Theme;

/// How a page dresses when it is shown in the Studio window rather than the narrow one.
public static class StudioLook
{
    /// Whether this launch opens Studio.
    public static bool IsOn => StudioWindow.IsOn;

    public static Visibility InStudio => IsOn ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility OutsideStudio => IsOn ? Visibility.Collapsed : Visibility.Visible;

    public static Visibility WhenInStudio(bool shown) => IsOn && shown ? Visibility.Visible : Visibility.Collapsed;

    /// Outside Studio the element always shows; in Studio it gives way while the condition holds (Home's section area
    /// gives way to Studio's own face while there is no conversation yet, as WhenInStudio shows that face).
    public static Visibility WhenOutsideStudio(bool studioTakesOver) => IsOn && studioTakesOver ? Visibility.Collapsed : Visibility.Visible;

    /// Studio writes its labels in title case ("No Calls Yet"); the narrow window keeps them as written.
    public static string Label(string text) =>
        IsOn ? CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text) : text;

    /// The filled pill button of Studio, or the accent button outside it.
    public static Style FilledPill =>
        (Style)Application.Current.Resources[IsOn ? "StudioFilledPill" : "AccentButtonStyle"];
}
