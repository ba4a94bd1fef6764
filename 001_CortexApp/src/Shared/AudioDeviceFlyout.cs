using Cortex.App.Shared.Audio;
using Cortex.Core.Audio.Devices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shared;

/// <summary>The menu that picks the microphone and the speaker, opened from a button.</summary>
public static class AudioDeviceFlyout
{
    /// <summary>Opens the menu at <paramref name="anchor"/>: each flow's devices, the one in use ticked; a
    /// pick is saved through <paramref name="picker"/>. Ends, and calls <paramref name="closed"/>, once the
    /// menu has closed.</summary>
    public static Task ShowAtAsync(FrameworkElement anchor, AudioDevicePicker picker, Action? closed)
    {
        var menu = WpfMenu.Create();
        Add(menu, picker, AudioFlow.Capture, "Microphone");
        menu.Items.Add(WpfMenu.Separator());
        Add(menu, picker, AudioFlow.Render, "Speaker");
        var done = new TaskCompletionSource();
        menu.Closed += (_, _) =>
        {
            closed?.Invoke();
            done.TrySetResult();
        };
        menu.ShowAt(anchor);
        return done.Task;
    }

    static void Add(MenuFlyout menu, AudioDevicePicker picker, AudioFlow flow, string heading)
    {
        var read = picker.Read(flow);
        menu.Items.Add(new MenuFlyoutItem { Text = heading, IsEnabled = false });
        if (!read.HasDevices)
        {
            menu.Items.Add(new MenuFlyoutItem
            {
                Text = flow == AudioFlow.Capture ? AudioDevicesViewModel.NoMicrophone : AudioDevicesViewModel.NoSpeaker,
                IsEnabled = false,
            });
            return;
        }
        foreach (var option in read.Options)
        {
            var row = WpfMenu.Toggle(option.Title, null);
            row.IsChecked = option == read.Selected;
            var id = option.Id;
            row.Click += (_, _) => picker.Pick(flow, id, "menu");
            menu.Items.Add(row);
        }
    }
}
