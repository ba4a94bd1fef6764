/*
 * Builds a new menu flyout on each call. It holds a disabled Microphone heading with its capture
 * devices, a separator, then the Speaker heading with its render devices. The flyout is shown at
 * the anchor, and the returned task completes when it closes, after the optional closed callback
 * has run.
 */
using Cortex.App.Shared.Audio;
using Cortex.Core.Audio.Devices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shared;

/// <summary>The microphone and speaker menu: each device a check item, the pick saved through the picker.</summary>
public static class AudioDeviceFlyout
{
    public static Task ShowAtAsync(FrameworkElement anchor, AudioDevicePicker picker, Action? closed)
    {
        var done = new TaskCompletionSource();
        var flyout = new MenuFlyout();
        AddSection(flyout, picker, AudioFlow.Capture, "Microphone");
        flyout.Items.Add(new MenuFlyoutSeparator());
        AddSection(flyout, picker, AudioFlow.Render, "Speaker");
        flyout.Closed += (_, _) =>
        {
            closed?.Invoke();
            // TrySetResult lets a repeated Closed event pass without throwing.
            done.TrySetResult();
        };
        flyout.ShowAt(anchor);
        return done.Task;
    }

    private static void AddSection(MenuFlyout flyout, AudioDevicePicker picker, AudioFlow flow, string heading)
    {
        flyout.Items.Add(new MenuFlyoutItem { Text = heading, IsEnabled = false });
        var menu = picker.Read(flow);
        foreach (var option in menu.Options)
        {
            // The item equal to menu.Selected is checked. Clicking an item hands its flow and id,
            // tagged "menu", to picker.Pick.
            var item = new ToggleMenuFlyoutItem { Text = option.Title, IsChecked = option == menu.Selected };
            item.Click += (_, _) => picker.Pick(flow, option.Id, "menu");
            flyout.Items.Add(item);
        }
    }
}
