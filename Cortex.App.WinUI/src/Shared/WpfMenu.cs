using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shared;

/// <summary>The app's context menus: a flyout set close like a classic desktop menu, and its rows with
/// their shortcut text in a right-hand column.</summary>
public static class WpfMenu
{
    /// <summary>A new menu, tightened.</summary>
    public static MenuFlyout Create()
    {
        var menu = new MenuFlyout();
        Tighten(menu);
        return menu;
    }

    /// <summary>Sets the menu's rows close together, as a desktop menu's are.</summary>
    public static void Tighten(MenuFlyout menu)
    {
        var style = new Style(typeof(MenuFlyoutPresenter));
        style.Setters.Add(new Setter(Control.PaddingProperty, new Thickness(0, 2, 0, 2)));
        style.Setters.Add(new Setter(FrameworkElement.MinWidthProperty, 200d));
        menu.MenuFlyoutPresenterStyle = style;
    }

    public static MenuFlyoutSeparator Separator() => new();

    /// <summary>A row that runs something; <paramref name="gesture"/> shows in the shortcut column, which
    /// is as wide as <paramref name="widestGesture"/> whenever any row has one.</summary>
    public static MenuFlyoutItem Item(string title, string? gesture, string? widestGesture) =>
        new() { Text = title, KeyboardAcceleratorTextOverride = Gesture(gesture, widestGesture) };

    /// <summary>A row that turns something on or off.</summary>
    public static ToggleMenuFlyoutItem Toggle(string title, string? widestGesture) =>
        new() { Text = title, KeyboardAcceleratorTextOverride = Gesture(null, widestGesture) };

    /// <summary>The shortcut text, padded on the left with figure spaces to the widest one's length, so
    /// the column lines up.</summary>
    static string Gesture(string? gesture, string? widestGesture) =>
        widestGesture is null ? gesture ?? "" : (gesture ?? "").PadLeft(widestGesture.Length, '\u2007');
}
