using Microsoft.UI.Dispatching;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using Cortex.App;
using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.App.Shell;
using Cortex.Core.Screens;
using Windows.UI.ViewManagement;

namespace Cortex.App.Pages.Home;

// The hero carousel is a horizontally panned strip of slides inside one
// rounded clip. Each slide is exactly one viewport wide and snaps into place.
// Arrow keys pan to the neighbouring slide only while focus is inside the
// carousel.
public sealed partial class StudioHomeHero : UserControl
{
    private const double Radius = 16;

    private readonly FrameworkElement[] slides;
    private bool paging;
    private bool scrollQueued;
    private bool animateNext;
    private int corrections;
    private uint? dragPointer;
    private double dragFromX;
    private double dragFromY;
    private double dragOffset;
    private double dragX;
    private ulong dragAt;
    private double dragSpeed;
    private bool dragging;
    private readonly DispatcherQueueTimer wheelRest;
    private int? pullFrom;
    private readonly StudioHeroWheel wheel = new();

    public StudioHomeHero(StudioHeroViewModel hero)
    {
        Hero = hero;
        InitializeComponent();
        wheelRest = DispatcherQueue.CreateTimer();
        wheelRest.Interval = TimeSpan.FromMilliseconds(140);
        wheelRest.IsRepeating = false;
        wheelRest.Tick += (_, _) => OnWheelRest();
        // This order must match StudioHeroViewModel.AllSlides, because OnFocusChanged maps an
        // index in this array straight into that list.
        slides = [DemoSlide, IslandSlide, DaySlide, TourSlide];
        // Only a user manipulation sets paging. That lets OnSlidesScrolled tell a swipe's end
        // apart from the views this control requests itself.
        Slides.DirectManipulationStarted += (_, _) => paging = true;
        // These handlers are registered with handledEventsToo. The drag must still see presses and
        // moves that the ScrollViewer or a button inside a slide has already marked handled.
        Slides.AddHandler(PointerPressedEvent, new PointerEventHandler(OnDragPressed), true);
        Slides.AddHandler(PointerMovedEvent, new PointerEventHandler(OnDragMoved), true);
        Slides.AddHandler(PointerReleasedEvent, new PointerEventHandler(OnDragReleased), true);
        Slides.AddHandler(PointerCaptureLostEvent, new PointerEventHandler(OnDragLost), true);
        Slides.AddHandler(PointerCanceledEvent, new PointerEventHandler(OnDragCanceled), true);
        Loaded += (_, _) =>
        {
            Hero.PropertyChanged += OnHeroChanged;
            // Refresh runs after subscribing, so the notifications it raises reach this control.
            Hero.Refresh();
            Lay(Art.ActualWidth);
            ScrollToCurrent(false);
        };
        Unloaded += (_, _) => Hero.PropertyChanged -= OnHeroChanged;
    }

    public StudioHeroViewModel Hero { get; }

    // Placeholder text for the hidden copies the layout measures.
    public static string SizingFiller { get; } = string.Concat(Enumerable.Repeat("Wmw ", 60));

    /// <summary>
    /// Together with SizingNext, these hidden rows reserve at least the height of three mail rows
    /// and one next row. The panels keep their size while the real lists are shorter.
    /// </summary>
    public static IReadOnlyList<string> SizingMail { get; } = Enumerable.Repeat("W", 3).ToList();

    public static IReadOnlyList<string> SizingNext { get; } = new List<string> { "W" };

    // The shown dot is the wide pill; a resting slide with news keeps the
    // accent fill.
    public static double DotWidth(bool shown) => shown ? 20 : 7;

    public static Brush DotFill(bool shown, bool news) =>
        (Brush)Application.Current.Resources[
            shown ? "TextPrimaryBrush" : news ? "StudioCtaFillBrush" : "TextTertiaryBrush"];

    public static Visibility Both(bool first, bool second)
        => first && second ? Visibility.Visible : Visibility.Collapsed;

    // Jumps are instant under the shared or the system reduced-motion switch.
    private static bool Still => ScreensStill.On || !new UISettings().AnimationsEnabled;

    private void OnHeroChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(StudioHeroViewModel.CurrentIndex) or "" or null)
            ScrollToCurrent(!Still);
        if (e.PropertyName is nameof(StudioHeroViewModel.HasKeys) or "" or null)
            Lay(Art.ActualWidth);
    }

    private void OnArtSized(object sender, SizeChangedEventArgs e)
    {
        RoundedClip.Set(Art, 0, 0, e.NewSize.Width, e.NewSize.Height, Radius);
        // The clip follows height too, but slide widths and layout depend on width only.
        if (e.NewSize.Width == e.PreviousSize.Width) return;
        // Each slide must be exactly one viewport wide for index times width to land on a slide's
        // edge.
        foreach (var slide in slides) slide.Width = e.NewSize.Width;
        Lay(e.NewSize.Width);
        ScrollToCurrent(false);
    }

    private void Lay(double width)
    {
        if (width <= 0) return;
        var island = StudioHeroMetrics.FitsBeside(width, StudioHeroMetrics.KeysPanelWidth);
        IslandKeys.Visibility = island ? Visibility.Visible : Visibility.Collapsed;
        // The compact list under the words appears only when the side panel does not fit and there
        // are keys to show.
        IslandCompactKeys.Visibility = island || !Hero.HasKeys ? Visibility.Collapsed : Visibility.Visible;
        var data = StudioHeroMetrics.FitsBeside(width, StudioHeroMetrics.DayPanelsWidth);
        // When the panels do not fit beside the words, they move beneath them, span both columns
        // and take auto width.
        Grid.SetColumn(DayPanels, data ? 1 : 0);
        Grid.SetColumnSpan(DayPanels, data ? 1 : 2);
        Grid.SetRow(DayPanels, data ? 0 : 1);
        DayPanels.Margin = data ? new Thickness(32, 0, 0, 0) : new Thickness(0, 20, 0, 0);
        DayPanels.Width = data ? StudioHeroMetrics.DayPanelsWidth : double.NaN;
        TourOrb.Visibility = DemoOrb.Visibility =
            StudioHeroMetrics.FitsBeside(width, StudioHeroMetrics.TourOrbDiameter) ? Visibility.Visible : Visibility.Collapsed;
    }

    // ---- paging ----

    private void ScrollToCurrent(bool animate)
    {
        animateNext = animate;
        corrections = 0;
        QueueScroll();
    }

    // The target is a pure function of index and viewport width, so the strip
    // is always settling on a slide that exists.
    private double Target => Hero.CurrentIndex * Slides.ViewportWidth;

    private bool Settled => Math.Abs(Slides.HorizontalOffset - Target) <= 1;

    private void QueueScroll()
    {
        // Requests that arrive before the queued pass runs collapse into it, and the last animate
        // flag set wins.
        if (scrollQueued) return;
        scrollQueued = true;
        DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, () =>
        {
            scrollQueued = false;
            // This forces a layout pass so ViewportWidth and the slide widths set in OnArtSized
            // are current before the target is computed.
            Slides.UpdateLayout();
            if (Slides.ViewportWidth <= 0) return;
            if (Settled) { SnapAgain(); return; }
            Slides.ChangeView(Target, null, null, !animateNext);
            // An instant jump's ViewChanged can fail to fire once the panel is
            // already at one edge; re-check after the layout pass guarantees it.
            if (!animateNext) DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, Correct);
        });
    }

    // A few re-deliveries are allowed for a move that is still settling; a
    // destination that simply cannot be reached stops instead of looping.
    private void Correct()
    {
        // The counter is checked before it grows, so at most three re-queues follow one
        // ScrollToCurrent.
        if (!Settled && corrections++ < 3) QueueScroll();
    }

    // Swipe-to-page needs a live snap list, but the idle strip must refuse to
    // drift on a bare drag or flick; toggling it costs nothing while idle.
    private void SnapAgain()
    {
        if (!dragging && pullFrom is null && Slides.HorizontalSnapPointsType != SnapPointsType.MandatorySingle && Settled)
            Slides.HorizontalSnapPointsType = SnapPointsType.MandatorySingle;
    }

    private void OnSlidesScrolled(object? sender, ScrollViewerViewChangedEventArgs e)
    {
        var width = Slides.ViewportWidth;
        // Drag and wheel pull move the strip and settle it themselves.
        if (e.IsIntermediate || width <= 0 || dragging || pullFrom is not null)
            return;
        // A view this control requested only re-checks settling and restores snapping.
        if (!paging) { SnapAgain(); Correct(); return; }
        paging = false;
        // This rounds to the nearest whole slide. An offset of 1420 in a 700-wide viewport gives
        // 2.03, so slide 2.
        var index = Math.Clamp((int)Math.Round(Slides.HorizontalOffset / width), 0, Hero.Slides.Count - 1);
        Hero.Show(Hero.Slides[index]);
        ScrollToCurrent(!Still);
    }

    private void OnDragPressed(object? sender, PointerRoutedEventArgs e)
    {
        // This is mouse only; touch and pen are left to the ScrollViewer's own panning. No drag
        // starts while the dots are hidden.
        if (e.Pointer.PointerDeviceType != PointerDeviceType.Mouse || !Hero.ShowsDots) return;
        var point = e.GetCurrentPoint(Slides);
        if (!point.Properties.IsLeftButtonPressed) return;
        dragPointer = e.Pointer.PointerId;
        (dragFromX, dragFromY, dragX, dragAt) = (point.Position.X, point.Position.Y, point.Position.X, point.Timestamp);
        dragSpeed = 0;
        dragOffset = Slides.HorizontalOffset;
        dragging = false;
    }

    private void OnDragMoved(object? sender, PointerRoutedEventArgs e)
    {
        if (dragPointer != e.Pointer.PointerId) return;
        var point = e.GetCurrentPoint(Slides);
        // PointerReleased does not always follow the button releasing outside
        // the strip.
        if (!point.Properties.IsLeftButtonPressed) { EndDrag(e.Pointer); return; }
        var x = point.Position.X;
        if (!dragging)
        {
            // Until StudioHeroDrag.Takes accepts the travel, nothing is captured or handled, so a
            // short press still clicks a button inside the slide.
            if (!StudioHeroDrag.Takes(x - dragFromX, point.Position.Y - dragFromY)) return;
            if (!Slides.CapturePointer(e.Pointer)) { dragPointer = null; return; }
            dragging = true;
            // With snapping off, ChangeView can hold the strip between two slides while it follows
            // the pointer.
            Slides.HorizontalSnapPointsType = SnapPointsType.None;
        }
        // PointerPoint timestamps count microseconds, so dividing by 1000 gives milliseconds and
        // the speed is in pixels per millisecond. For example, 30 px over 10,000 µs is 3 px/ms.
        var seconds = (point.Timestamp - dragAt) / 1000.0;
        if (seconds > 0) dragSpeed = (x - dragX) / seconds;
        (dragX, dragAt) = (x, point.Timestamp);
        // The content follows the pointer. From an offset of 700, dragging 50 px right gives
        // offset 650.
        Slides.ChangeView(dragOffset - (x - dragFromX), null, null, true);
        e.Handled = true;
    }

    private void OnDragReleased(object? sender, PointerRoutedEventArgs e)
    {
        if (dragPointer != e.Pointer.PointerId) return;
        var point = e.GetCurrentPoint(Slides);
        // A pause before letting go is a decision, not a flick: it would
        // otherwise turn a careful stop-and-check into a skip.
        if ((point.Timestamp - dragAt) / 1000.0 > 100) dragSpeed = 0;
        dragX = point.Position.X;
        // Only a real drag swallows the release; a plain click must still reach its target.
        if (dragging) e.Handled = true;
        EndDrag(e.Pointer);
    }

    private void OnDragLost(object? sender, PointerRoutedEventArgs e)
    {
        // Only the strip's own capture ending cancels the drag; a capture lost
        // inside it does not.
        if (!ReferenceEquals(e.OriginalSource, Slides)) return;
        OnDragCanceled(sender, e);
    }

    private void OnDragCanceled(object? sender, PointerRoutedEventArgs e)
    {
        if (dragPointer != e.Pointer.PointerId) return;
        dragSpeed = 0;
        EndDrag(null);
    }

    private void EndDrag(Pointer? pointer)
    {
        // This is cleared first so later events for this pointer are ignored even when no drag
        // began.
        dragPointer = null;
        if (!dragging) return;
        dragging = false;
        // Cancel and capture-lost pass null because the capture is already gone.
        if (pointer is not null) Slides.ReleasePointerCapture(pointer);
        // This is positive when the pointer ended left of where it was pressed, that is, towards
        // the next slide.
        Settle(dragFromX - dragX, dragSpeed);
    }

    // Whatever the gesture left the strip holding, it snaps to a whole slide,
    // so interrupting a settle can never leave it between two of them.
    private void Settle(double moved, double speed)
    {
        var width = Slides.ViewportWidth;
        var count = Hero.Slides.Count;
        if (width <= 0 || count == 0) return;
        // Settling starts from the slide under the press, not from whatever the live offset shows
        // now.
        var from = Math.Clamp((int)Math.Round(dragOffset / width), 0, count - 1);
        Hero.Show(Hero.Slides[StudioHeroDrag.Settle(from, count, moved, width, speed)]);
        ScrollToCurrent(!Still);
        // Focus returns to the strip so the arrow keys keep paging.
        Slides.Focus(FocusState.Pointer);
    }

    // ---- mouse wheel ----

    private void OnSlidesWheel(object? sender, PointerRoutedEventArgs e)
    {
        // The wheel is consumed by default so no outer scroller also acts on it; the Ignore case
        // hands it back.
        e.Handled = true;
        var point = e.GetCurrentPoint(Slides);
        var delta = point.Properties.MouseWheelDelta;
        var horizontal = point.Properties.IsHorizontalMouseWheel;
        var now = point.Timestamp / 1000.0;
        if (horizontal && !Hero.ShowsDots) return;
        switch (wheel.Take(delta, horizontal, now))
        {
            case StudioHeroWheelMove.Ignore:
                // Horizontal panning stays off until the wheel rests, while the event goes on up
                // the tree.
                Slides.HorizontalScrollMode = ScrollMode.Disabled;
                e.Handled = false;
                break;
            case StudioHeroWheelMove.Pull:
                Pull();
                break;
            case StudioHeroWheelMove.Next:
                Turn(Hero.NextCommand);
                break;
            case StudioHeroWheelMove.Previous:
                Turn(Hero.PreviousCommand);
                break;
        }

        // A pull that runs out of travel before the detent simply releases:
        // back to the slide it began on rather than half showing the next one.
        if (pullFrom is { } pulled && !wheel.Pulling)
        {
            pullFrom = null;
            ScrollToCurrent(!Still);
        }
        // The timer is restarted rather than accumulated: a held detent or a
        // trackpad that keeps emitting values must not switch the wheel off.
        wheelRest.Stop();
        wheelRest.Start();
    }

    private void Turn(RelayCommand command)
    {
        // This is cleared before scrolling, because SnapAgain will not restore snapping while a
        // pull is open.
        pullFrom = null;
        command.Execute(null);
        ScrollToCurrent(!Still);
    }

    // A partial page in one direction: only once a detent is reached does the
    // change commit, so scrolling back across it is the cancel gesture.
    private void Pull()
    {
        var width = Slides.ViewportWidth;
        var count = Hero.Slides.Count;
        if (width <= 0 || count == 0) return;
        if (pullFrom is null)
        {
            // The pull stays anchored on the slide shown when it began, until it commits or
            // releases.
            pullFrom = Hero.CurrentIndex;
            Slides.HorizontalSnapPointsType = SnapPointsType.None;
        }
        var rest = pullFrom.Value * width;
        // The pull reaches at most one slide either way and never past either end. At rest 700,
        // with width 700 and four slides, it stays within 0 to 1400.
        Slides.ChangeView(Math.Clamp(rest + wheel.Pulled,
            Math.Max(0, rest - width), Math.Min((count - 1) * width, rest + width)), null, null, true);
    }

    private void OnWheelRest()
    {
        Slides.HorizontalScrollMode = ScrollMode.Enabled;
        wheel.Rest();
        // A pull still open at rest was never committed, so the strip returns to its slide.
        if (pullFrom is null) return;
        pullFrom = null;
        ScrollToCurrent(!Still);
    }

    // ---- keyboard ----

    private void OnKey(object? sender, KeyRoutedEventArgs e)
    {
        // This is bound to PreviewKeyDown on the outer panel, so arrows are taken before any child
        // inside the carousel sees them.
        var command = e.Key switch
        {
            global::Windows.System.VirtualKey.Left => Hero.PreviousCommand,
            global::Windows.System.VirtualKey.Right => Hero.NextCommand,
            _ => null,
        };
        if (command is null) return;
        command.Execute(null);
        e.Handled = true;
        // Keys pressed from inside the carousel hand the focus to the strip.
        if (!ReferenceEquals(e.OriginalSource, Slides)) Slides.Focus(FocusState.Keyboard);
    }

    private void OnFocusChanged(object? sender, RoutedEventArgs e)
    {
        // The ring shows only while the strip itself holds keyboard focus.
        DotsRing.Opacity = Slides.FocusState == FocusState.Keyboard ? 1 : 0;
        // Focus on the strip itself leaves the page alone; focus landing
        // inside a slide shows that slide.
        if (e?.OriginalSource is not DependencyObject from || from == Slides) return;
        for (DependencyObject? inside = from; inside is not null && inside != Slides; inside = VisualTreeHelper.GetParent(inside))
        {
            var index = Array.IndexOf(slides, inside);
            if (index >= 0) { Hero.Show(StudioHeroViewModel.AllSlides[index]); return; }
        }
    }

    // Buttons take focus off the carousel, so they hand it back: a keyboard
    // user who paged with an arrow or a dot can carry on with the keys.
    private void OnPrevious(object sender, RoutedEventArgs e) => Step(Hero.PreviousCommand);
    private void OnNext(object sender, RoutedEventArgs e) => Step(Hero.NextCommand);
    private void OnDot(object sender, RoutedEventArgs e)
    {
        if (((FrameworkElement)sender).DataContext is StudioHeroDot dot) Hero.Show(dot.Slide);
        Slides.Focus(FocusState.Pointer);
    }
    private void Step(RelayCommand command) { command.Execute(null); Slides.Focus(FocusState.Pointer); }
}
