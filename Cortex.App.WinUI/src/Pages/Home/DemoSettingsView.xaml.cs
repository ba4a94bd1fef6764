using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Cortex.App.DemoMode;
using Cortex.App.Settings;
using Cortex.App.Pages.Personalize.Mcp;
using Cortex.App.Shell;
using Cortex.App.Shared;
using Cortex.App.Shared.Audio;
using Cortex.App.Theme;
using Microsoft.UI;
using Microsoft.UI.Xaml.Shapes;
using Windows.Foundation;
using Windows.Graphics;
using Windows.System;
using Windows.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Input;

namespace Cortex.App.Pages.Home;

/// <summary>The demo's settings page over the full window: a glass sheet on the artwork holding the keys,
/// the restart choice and the sound devices.</summary>
public sealed partial class DemoSettingsView : UserControl
{
    // The artwork's own size, so the stone can be found in it at any window size.
    private const double ArtWidth = 2400;
    private const double ArtHeight = 1580;

    // How far the stone reaches into the artwork: a share of its height down and of its width across,
    // and the room kept clear of it.
    const double StoneDepth = .16;
    const double StoneReach = .67;
    const double StoneClearance = 24;
    // The sheet's insets from the pane's top and foot.
    const double HighestSheet = 40;
    const double LowestSheet = 40;

    // The level meter's track, in pixels.
    private const double Track = 280;

    public DemoSettingsView(DemoSettingsViewModel settings)
    {
        Settings = settings;
        InitializeComponent();

        // the key recorder listens on this page
        TapKeyCapture.Attach(this, () => Settings.Keys.Keys);

        Loaded += (_, _) =>
        {
            // Fetch the artwork again past the image cache.
            if (ArtBrush.ImageSource is BitmapImage art && art.UriSource is { } uri)
                ArtBrush.ImageSource = new BitmapImage
                {
                    CreateOptions = BitmapCreateOptions.IgnoreImageCache,
                    UriSource = uri,
                };
            // The view model gets its way onto this thread when shown and is released on unload.
            Settings.Shown(Post);
        };

        Unloaded += (_, _) => Settings.Hidden();
    }

    public DemoSettingsViewModel Settings { get; }

    /// <summary>The track the meter runs along.</summary>
    public static double MeterTrack => Track;

    /// <summary>The meter's width for a level between 0 and 1, in whole pixels along the track.</summary>
    public static double MeterWidth(double level) =>
        Math.Round(Math.Clamp(level, 0, 1) * Track);

    /// <summary>The ink for a line: `DemoWarn` when it warns, `DemoInk75` otherwise.</summary>
    public Brush Ink(bool warns) =>
        ((Brush)Application.Current.Resources[warns ? "DemoWarn" : "DemoInk75"]);

    private void OnSized(object sender, SizeChangedEventArgs e)
    {
        RoundedClip.Set(Art, 0, 0, e.NewSize.Width, e.NewSize.Height, 16);
        Lay(e.NewSize);
    }

    /// <summary>Seats the sheet clear of the stone and sets the text's padding for the pane's size.</summary>
    private void Lay(Size pane)
    {
        // The pane can measure zero before layout, and nothing is placed then.
        if (pane.Width <= 0 || pane.Height <= 0) return;
        // The side inset is 3.4% of the width, kept between 24 and 48, so a 1200 wide pane gives
        // 40.8.
        double side = Math.Clamp(pane.Width * .034, StoneClearance, 48);
        // The sheet's left edge is the side inset, or where a centred sheet at its MaxWidth starts.
        Sheet.Margin = new Thickness(
            side,
            SheetTop(pane, Math.Max(side, (pane.Width - Sheet.MaxWidth) / 2)),
            side, LowestSheet);
        double inset = Math.Clamp(pane.Width * .03, StoneClearance, 44);
        Words.Padding = new Thickness(inset, StoneClearance, inset, 20);
    }

    /// <summary>Where the sheet may start: below the stone when the sheet's left edge lies under its reach,
    /// otherwise at the lowest inset.</summary>
    public static double SheetTop(Size pane, double sheetLeft)
    {
        // The artwork fills the pane, cropped evenly on the longer side.
        double scale = Math.Max(pane.Width / ArtWidth, pane.Height / ArtHeight);
        double width = ArtWidth * scale;
        double height = ArtHeight * scale;
        // At a 1200 by 790 pane the scale is 0.5 and nothing is cropped, so the stone reaches
        // 126.4 down and 804 across.
        double down = StoneDepth * height - (height - pane.Height) / 2;
        double reach = StoneReach * width - (width - pane.Width) / 2;
        // At that size the sheet's left edge is 160, still under the stone, so the sheet starts at
        // 126.4 + 24 = 150.4.
        return sheetLeft >= reach
            ? LowestSheet
            : Math.Max(LowestSheet, down + StoneClearance);
    }

    // The device menus open under their button, at least as wide as it.
    private void OnPickMicrophone(object sender, RoutedEventArgs e)
    {
        var audio = Settings.Sound;
        if (audio is not null) Pick(MicrophonePicker, audio.InputOptions, audio.InputShown, option => audio.SelectedInput = option);
    }

    private void OnPickSpeaker(object sender, RoutedEventArgs e)
    {
        var audio = Settings.Sound;
        if (audio is not null) Pick(SpeakerPicker, audio.OutputOptions, audio.OutputShown, option => audio.SelectedOutput = option);
    }

    private static void Pick(Button face, IReadOnlyList<AudioDeviceOption> options,
        AudioDeviceOption? shown, Action<AudioDeviceOption> picked)
    {
        MenuFlyout menu = new() { Placement = FlyoutPlacementMode.BottomEdgeAlignedLeft };
        // The menu is at least as wide as its button.
        menu.MenuFlyoutPresenterStyle = new Style(typeof(MenuFlyoutPresenter))
        {
            Setters = { new Setter(FrameworkElement.MinWidthProperty, face.ActualWidth) }
        };
        foreach (AudioDeviceOption option in options)
        {
            ToggleMenuFlyoutItem item = new() { Text = option.Title, IsChecked = option == shown };
            item.Click += (_, _) => picked(option);
            menu.Items.Add(item);
            // A single separator goes after the first option, and only when more options follow.
            if (menu.Items.Count == 1 && options.Count > 1) menu.Items.Add(new MenuFlyoutSeparator());
        }
        menu.ShowAt(face);
    }

    // Change starts listening for a new shortcut and moves focus to the capture, which reads the next press.
    private void OnChangeChord(object sender, RoutedEventArgs e)
    {
        Settings.Keys.BeginRebindCommand.Execute(null);
        ChordCapture.Focus(FocusState.Programmatic);
    }

    private void OnChordKeyDown(object sender, KeyRoutedEventArgs e)
    {
        var keys = Settings.Keys;
        if (keys is null || !keys.IsCapturingHotkey) return;

        // While listening, every press belongs to the shortcut.
        e.Handled = true;
        // Escape cancels the rebind and is never recorded as a shortcut.
        if (e.Key == VirtualKey.Escape)
        {
            keys.CancelRebindCommand.Execute(null);
            LetGoOfChord();
            return;
        }
        HotkeyChord? chord = ChordKeys.Read(e.Key);
        // Focus is released only when the chord is accepted. Any other result leaves the capture
        // listening for the next press.
        if (chord is not null && keys.SubmitChord(chord) == HotkeyRebindResult.Changed)
            LetGoOfChord();
    }

    private void OnChordLostFocus(object sender, RoutedEventArgs e)
    {
        var keys = Settings.Keys;
        if (keys is not null && keys.IsCapturingHotkey)
            keys.CancelRebindCommand.Execute(null);
    }

    private void LetGoOfChord()
    {
        // The capture is briefly not a tab stop, so moving focus to the page cannot land back on
        // it.
        ChordCapture.IsTabStop = false;
        Focus(FocusState.Programmatic);
        ChordCapture.IsTabStop = true;
    }

    // The view model may call from another thread; the page lives on its own dispatcher queue.
    void Post(Action action)
    {
        if (DispatcherQueue.HasThreadAccess)
        {
            action();
            return;
        }
        // If the queue is shutting down, TryEnqueue returns false and the action is dropped.
        DispatcherQueue.TryEnqueue(() => action());
    }
}
