/*
 * Shows the tour store's current step as a card in a small floating window placed near a screen
 * rectangle. Reflect copies every store field onto the card's text blocks and buttons, collapsing
 * the empty ones, then Resize refits the window's height. Store changes raised on other threads
 * are first queued onto the window's dispatcher. The Place methods measure the card at CardWidth,
 * turn view units into pixels with the window's scale, pick a spot relative to the target and
 * clamp it into the work area of the display nearest the target. The shown flag, changed only by
 * Show and Hide, keeps Resize from touching a hidden window.
 */
using System.ComponentModel;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.Graphics;

namespace Cortex.App.Shell.Tour;

/// <summary>
/// The guided tour's coach: the tour's card in a small window of its own, placed beside, above or
/// over what the step points at, showing the step's line and what was heard, with the tour's buttons.
/// </summary>
public sealed class TourCoachWindow : Window
{
    /// <summary>The card's width, in view units.</summary>
    private const double CardWidth = 340;

    /// <summary>The gap between the card and what it points at, in view units.</summary>
    private const double Gap = 12;

    private readonly ModeTourStore store;
    /// <summary>
    /// The width is fixed, so measuring at CardWidth with unlimited height yields the height the
    /// window needs.
    /// </summary>
    private readonly StackPanel card = new() { Spacing = 8, Padding = new Thickness(16), Width = CardWidth };
    private readonly TextBlock title = new() { FontSize = 16, TextWrapping = TextWrapping.Wrap };
    /// <summary>
    /// With a range of 0 to 1, store.Progress is read as a fraction of the tour.
    /// </summary>
    private readonly ProgressBar progress = new() { Minimum = 0, Maximum = 1, Height = 4 };
    private readonly TextBlock lead = new() { Opacity = 0.7 };
    private readonly TextBlock line = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock say = new() { TextWrapping = TextWrapping.Wrap, FontStyle = global::Windows.UI.Text.FontStyle.Italic };
    private readonly TextBlock heard = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock result = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock reaction = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock cut = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock press = new() { Opacity = 0.7 };
    /// <summary>
    /// Emptied and refilled on every Reflect, so it always holds one button per current choice.
    /// </summary>
    private readonly StackPanel choices = new() { Spacing = 4 };
    private readonly Button primary = new();
    private readonly Button next = new();
    private readonly Button skip = new();
    private readonly Button end = new();
    private readonly Button leave = new();
    /// <summary>
    /// True between Show and Hide. Resize does nothing while it is false.
    /// </summary>
    private bool shown;

    public TourCoachWindow(ModeTourStore store)
    {
        this.store = store;
        Title = "Cortex tour";
        ToolWindows.Float(this, onTop: true);
        primary.Command = store.PrimaryCommand;
        next.Command = store.NextCommand;
        skip.Command = store.SkipCommand;
        end.Command = store.EndCommand;
        leave.Command = store.LeaveCommand;
        card.Children.Add(title);
        card.Children.Add(progress);
        card.Children.Add(lead);
        card.Children.Add(line);
        card.Children.Add(say);
        card.Children.Add(heard);
        card.Children.Add(result);
        card.Children.Add(reaction);
        card.Children.Add(cut);
        card.Children.Add(press);
        card.Children.Add(choices);
        // All five buttons share one row. Reflect collapses the ones the step does not offer, so
        // only the current ones take space.
        card.Children.Add(new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8,
            Children = { primary, next, skip, end, leave },
        });
        // The same fallback as the sign-in view: white when the theme brush is missing or is not a
        // Brush, so the card is always opaque.
        Card = new Border
        {
            Background = Application.Current.Resources.TryGetValue("ApplicationPageBackgroundThemeBrush", out var page) && page is Brush opaque
                ? opaque
                : new SolidColorBrush(Microsoft.UI.Colors.White),
            CornerRadius = new CornerRadius(8),
            Child = card,
        };
        Content = Card;
        store.PropertyChanged += OnChanged;
        // Unsubscribing on Closed leaves the store holding no handler that points at a closed
        // window.
        Closed += (_, _) => store.PropertyChanged -= OnChanged;
        // Fills the card at once. Resize is skipped here because shown is still false.
        Reflect();
    }

    /// <summary>The card itself, for a shot of it alone.</summary>
    public FrameworkElement Card { get; }

    public void Show()
    {
        shown = true;
        // Passing false shows the window without activating it, so focus stays where the person
        // was working.
        AppWindow.Show(false);
    }

    public void Hide()
    {
        shown = false;
        AppWindow.Hide();
    }

    /// <summary>Puts the coach back on top, above the island's own topmost window.</summary>
    public void RaiseAboveIsland()
    {
        if (AppWindow.Presenter is OverlappedPresenter presenter)
        {
            // Turning topmost off and on again re-applies it, which lifts this window above
            // another topmost window raised after it.
            presenter.IsAlwaysOnTop = false;
            presenter.IsAlwaysOnTop = true;
        }
    }

    /// <summary>The target's kind changed: the card is measured afresh before it moves.</summary>
    public void Reanchor() => card.InvalidateMeasure();

    /// <summary>Shows the words the last dictation cut, on the card, when there is no caret to play them at.</summary>
    public void PopCutOnCard()
    {
        // Only the last dictation counts. With nothing said, landed is null, dropped becomes an
        // empty list and the cut line is collapsed.
        var landed = store.Said.Count > 0 ? store.Said[^1].Landed : null;
        var dropped = landed?.Where(word => word.Dropped).Select(word => word.Text).ToList() ?? [];
        cut.Text = dropped.Count == 0 ? "" : "Cut: " + string.Join(" ", dropped);
        cut.Visibility = dropped.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
        // The cut line changes the card's height, so the window is refitted.
        Resize();
    }

    /// <summary>Over the target, centred above it (the orb).</summary>
    public void PlaceOver(RectInt32 target)
    {
        var (width, height) = Size();
        // Example at scale 1: target X=100 and Width=60 with a 340-pixel card give x = 100 + (60 -
        // 340) / 2 = -40 by integer division. MoveClamped then pulls it into the work area. y sits
        // one card height plus the gap above the target.
        MoveClamped(target.X + (target.Width - width) / 2, target.Y - height - Pixels(Gap), width, height, target);
    }

    /// <summary>Above the target, centred on it (the island).</summary>
    public void PlaceAbove(RectInt32 target) => PlaceOver(target);

    /// <summary>Beside the target: to its right where there is room, else to its left.</summary>
    public void PlaceBeside(RectInt32 target)
    {
        var (width, height) = Size();
        var area = Area(target);
        var right = target.X + target.Width + Pixels(Gap);
        // Example at scale 1 in a 1920-wide area starting at 0: a target at X=1500 with Width=100
        // gives right = 1612. Since 1612 + 340 > 1920, x = 1500 - 12 - 340 = 1148. The left side
        // is not checked here; MoveClamped keeps it on screen.
        var x = right + width <= area.X + area.Width ? right : target.X - Pixels(Gap) - width;
        MoveClamped(x, target.Y, width, height, target);
    }

    /// <summary>Centred in a room the page left free.</summary>
    public void PlaceIn(RectInt32 room)
    {
        var (width, height) = Size();
        // Centred on the room, and clamped to the work area of the display nearest the room.
        MoveClamped(room.X + (room.Width - width) / 2, room.Y + (room.Height - height) / 2, width, height, room);
    }

    /// <summary>The bottom right of the primary display's work area.</summary>
    public void PlaceDefault()
    {
        var (width, height) = Size();
        var area = DisplayArea.Primary.WorkArea;
        var gap = Pixels(Gap * 2);
        // Unlike the other placements this one is not clamped. It keeps a doubled gap, 24 view
        // units, from the primary work area's bottom-right corner.
        AppWindow.MoveAndResize(new RectInt32(area.X + area.Width - width - gap, area.Y + area.Height - height - gap, width, height));
    }

    /// <summary>
    /// Converts view units to pixels. Example: 340 at a scale of 1.5 gives 510.
    /// </summary>
    private int Pixels(double view) => (int)Math.Round(view * ToolWindows.Scale(this));

    private (int Width, int Height) Size()
    {
        // Measuring outside layout gives the height the current content asks for at the card's
        // width.
        card.Measure(new global::Windows.Foundation.Size(CardWidth, double.PositiveInfinity));
        // Heights below 80 view units are raised to 80, so a nearly empty card keeps a usable
        // window.
        return (Pixels(CardWidth), Pixels(Math.Max(80, card.DesiredSize.Height)));
    }

    private static RectInt32 Area(RectInt32 near) =>
        DisplayArea.GetFromRect(near, DisplayAreaFallback.Nearest).WorkArea;

    private void MoveClamped(int x, int y, int width, int height, RectInt32 near)
    {
        var area = Area(near);
        // Math.Clamp throws when its minimum exceeds its maximum. Math.Max keeps the upper bound
        // at least at the area's left or top, so a window larger than the area is pinned to that
        // edge.
        x = Math.Clamp(x, area.X, Math.Max(area.X, area.X + area.Width - width));
        y = Math.Clamp(y, area.Y, Math.Max(area.Y, area.Y + area.Height - height));
        AppWindow.MoveAndResize(new RectInt32(x, y, width, height));
    }

    private void Resize()
    {
        // A hidden window is not resized. The next Place call sets the size anyway.
        if (!shown)
        {
            return;
        }
        var (width, height) = Size();
        AppWindow.Resize(new SizeInt32(width, height));
    }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (!DispatcherQueue.HasThreadAccess)
        {
            // Store events may come from any thread. Reflect then runs later on the UI thread, and
            // this call returns without touching any element.
            DispatcherQueue.TryEnqueue(Reflect);
            return;
        }
        Reflect();
    }

    private void Reflect()
    {
        title.Text = store.Title;
        progress.Value = store.Progress;
        Text(lead, store.LineLead);
        Text(line, store.Line);
        Text(say, store.SayShown);
        // What was heard shows only while the store says to show it. Otherwise null collapses the
        // block.
        Text(heard, store.ShowsSaid ? store.SaidSpoken : null);
        Text(result, store.Result);
        Text(reaction, store.ReactionLine);
        // The press hint shows only when the step expects a press.
        Text(press, store.Press == ModeTourPress.None ? null : store.PressLabel);
        choices.Children.Clear();
        foreach (var choice in store.Choices)
        {
            // Each button passes its own choice to the shared ChooseCommand as the parameter.
            choices.Children.Add(new Button
            {
                Content = choice.Detail is null ? choice.Label : choice.Label + " — " + choice.Detail,
                Command = store.ChooseCommand,
                CommandParameter = choice,
                HorizontalAlignment = HorizontalAlignment.Stretch,
            });
        }
        Button(primary, store.ShowsPrimary, store.PrimaryText);
        Button(next, store.ShowsNext, store.NextText);
        Button(skip, store.ShowsSkip, store.SkipText);
        Button(end, store.ShowsEnd, store.EndText);
        Button(leave, store.ShowsLeave, store.LeaveText);
        // Runs last, so the height reflects every block and button just updated.
        Resize();
    }

    private static void Text(TextBlock block, string? text)
    {
        block.Text = text ?? "";
        // Null and empty text both collapse the block, so it takes no space on the card.
        block.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
    }

    private static void Button(Button button, bool shows, string text)
    {
        button.Content = text;
        button.Visibility = shows ? Visibility.Visible : Visibility.Collapsed;
    }
}
