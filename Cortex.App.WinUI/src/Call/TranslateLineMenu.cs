/*
 * Gives each translated line a context menu whose open state lives in the call view model as one
 * action id. OpenFrom catches right taps on a view and stores the tapped host line's id in
 * TranslateLineMenuShown. Follow reads that id, finds the matching host, and builds and shows a
 * MenuFlyout under it. When the id is null, Follow hides the menu on screen instead. A single
 * static field holds the flyout that is showing, so at most one menu is open at a time.
 */
using Cortex.App.ViewModels;
using Cortex.Core.Sessions.Translate;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.ApplicationModel.DataTransfer;

namespace Cortex.App.Call;

/// <summary>
/// A translated line's own menu (say it again, the other way, more clearly; copy): the element
/// marked <c>Host</c> carries the line, and the call's <see cref="CallViewModel.TranslateLineMenuShown"/>
/// says which line's menu is open.
/// </summary>
public static class TranslateLineMenu
{
    public static readonly DependencyProperty HostProperty = DependencyProperty.RegisterAttached(
        "Host", typeof(bool), typeof(TranslateLineMenu), new PropertyMetadata(false));

    public static readonly DependencyProperty HasCopyProperty = DependencyProperty.RegisterAttached(
        "HasCopy", typeof(bool), typeof(TranslateLineMenu), new PropertyMetadata(false));

    /// <summary>
    /// The flyout Follow last showed, shared by every view; it is cleared by that flyout's Closed
    /// handler only while it still points at it.
    /// </summary>
    private static MenuFlyout? open;

    public static bool GetHost(DependencyObject element) => (bool)element.GetValue(HostProperty);

    public static void SetHost(DependencyObject element, bool value) => element.SetValue(HostProperty, value);

    public static bool GetHasCopy(DependencyObject element) => (bool)element.GetValue(HasCopyProperty);

    public static void SetHasCopy(DependencyObject element, bool value) => element.SetValue(HasCopyProperty, value);

    public static string Label(TranslationLineAction action) => action switch
    {
        TranslationLineAction.TranslateOtherWay => "Translate the other way",
        TranslationLineAction.SayClearer => "Say it more clearly",
        _ => "Say it again",
    };

    /// <summary>A right tap (or a held press) on a translated line names it as the line whose menu is open.</summary>
    public static void OpenFrom(UIElement view, CallViewModel call) =>
        view.AddHandler(UIElement.RightTappedEvent, new RightTappedEventHandler((_, e) =>
        {
            // Walks up from the element actually tapped to the nearest element marked Host, and
            // taps outside any host do nothing. The handler is added with handledEventsToo, so
            // taps that inner controls already handled still arrive.
            for (var node = e.OriginalSource as DependencyObject; node is not null; node = VisualTreeHelper.GetParent(node))
            {
                if (node is not FrameworkElement element || !GetHost(element))
                {
                    continue;
                }

                // The walk stops at the first host even when its data context is not a translated
                // line, so an outer host is never tried.
                if (CallViewModel.TranslateLineOf(element.DataContext) is { } line)
                {
                    call.TranslateLineMenuShown = line.ActionId;
                }

                return;
            }
        }), handledEventsToo: true);

    /// <summary>Opens the menu of the line the call names, under its host; closes it when none is named.</summary>
    public static void Follow(FrameworkElement view, CallViewModel call)
    {
        var shown = call.TranslateLineMenuShown;
        if (shown is null)
        {
            open?.Hide();
            return;
        }

        // No host below the view carries the id, so the id stays named and nothing opens.
        if (FindHost(view, shown) is not { } host)
        {
            return;
        }

        // The host's data context goes to every command as its parameter, so each action works on
        // that exact line.
        var line = host.DataContext;
        var menu = new MenuFlyout { Placement = FlyoutPlacementMode.Bottom };
        foreach (var action in call.TranslateLineActions(line))
        {
            var item = new MenuFlyoutItem { Text = Label(action), Command = call.TranslateLineCommand(action), CommandParameter = line };
            menu.Items.Add(item);
        }

        // Copy appears only on hosts marked HasCopy whose context resolves to a line. It copies
        // the translated text, or the heard text when there is no translation.
        if (GetHasCopy(host) && CallViewModel.TranslateLineOf(line) is { } laid)
        {
            var copy = new MenuFlyoutItem { Text = "Copy" };
            copy.Click += (_, _) =>
            {
                var package = new DataPackage();
                package.SetText(laid.TranslatedText ?? laid.HeardText);
                Clipboard.SetContent(package);
            };
            menu.Items.Add(copy);
        }

        // With no actions and no copy, the named line is cleared rather than showing an empty
        // menu.
        if (menu.Items.Count == 0)
        {
            call.TranslateLineMenuShown = null;
            return;
        }

        // Each guard keeps newer state alive: a later menu stored in open, or a different line now
        // named in the call, is not wiped when this menu closes.
        menu.Closed += (_, _) =>
        {
            if (open == menu)
            {
                open = null;
            }

            if (call.TranslateLineMenuShown == shown)
            {
                call.TranslateLineMenuShown = null;
            }
        };
        // Hiding the previous menu fires its Closed handler. Because the call already names the
        // new id, that handler leaves the name alone.
        open?.Hide();
        open = menu;
        menu.ShowAt(host);
    }

    /// <summary>
    /// Depth-first search below node, checking each child before its descendants. It returns the
    /// first Host element whose line carries actionId, or null; node itself is never tested.
    /// </summary>
    private static FrameworkElement? FindHost(DependencyObject node, string actionId)
    {
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
        {
            var child = VisualTreeHelper.GetChild(node, i);
            if (child is FrameworkElement element && GetHost(element)
                && CallViewModel.TranslateLineOf(element.DataContext)?.ActionId == actionId)
            {
                return element;
            }

            if (FindHost(child, actionId) is { } deeper)
            {
                return deeper;
            }
        }

        return null;
    }
}
