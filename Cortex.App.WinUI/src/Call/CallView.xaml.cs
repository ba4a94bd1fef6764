using Cortex.App.Composition;
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.App.Pages.Notes;
using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.Core.Appearance.Orb;
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using System.Diagnostics.CodeAnalysis;

namespace Cortex.App.Call;

/// <summary>
/// The Call screen: the island at its room. Its chrome proportions to the host — the same
/// measurements every other screen's derive from — so the screen designs at every size, from the
/// window the floating panel can be dragged down to the stage beside the main window. The
/// transcript cards start at the orb's floor and run to the composer, fading toward the top.
/// </summary>
public sealed partial class CallView : UserControl
{
    public CallView(CallViewModel viewModel)
    {
        ViewModel = viewModel;
        // This is a static hook, so the most recently constructed view's model opens links.
        CallLinks.Opener = viewModel.OpenLink;
        InitializeComponent();
        // Named elements exist only after InitializeComponent, so everything that touches them
        // follows it.
        Orb.LevelReadingGap = Cortex.Core.Voice.CallEngine.AmplitudeReadingGap;
        follow = new TranscriptViewport(TranscriptScroll, TranscriptStack, TranscriptRows,
            TranscriptFade, CatchUpChip, viewModel).Follow;
        SizeChanged += OnViewSizeChanged;
        // Proportions follow the stage's size, not this control's.
        RebrandStage.SizeChanged += (_, e) => Proportion(e.NewSize.Width, e.NewSize.Height);
        TranscriptArea.SizeChanged += (_, _) => FitHeldAbove();
        NotesAbove.SizeChanged += (_, _) => FitHeldAbove();
        CopyTranscriptButton.Source = TranscriptText;
        clock.Tick += (_, _) => Tick();
        // Deferred through the queue so the scroll check runs after the size change has been
        // handled, not inside it.
        Cards.SizeChanged += (_, _) => DispatcherQueue.TryEnqueue(ReflectCardsScroll);
        CardStack.SizeChanged += (_, _) => DispatcherQueue.TryEnqueue(ReflectCardsScroll);
        Loaded += (_, _) =>
        {
            // Handlers are added on Loaded and removed on Unloaded, keeping each pair balanced
            // across repeated load cycles.
            ViewModel.Rows.CollectionChanged += OnTranscriptChanged;
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            Tick();
            ReflectComposer();
            ReflectCards();
            TranscriptFade.Attach(Artwork, (Brush)Application.Current.Resources["FrostedCallPanelBrush"], 32,
                CallFadeEdges.Top);
            follow.Jump(false);
            TranslateLineMenu.Follow(this, ViewModel);
        };
        Unloaded += (_, _) =>
        {
            ViewModel.Rows.CollectionChanged -= OnTranscriptChanged;
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            clock.Stop();
        };
        TranslatePickerPanel.Host(this, TranslatePickerPopup, viewModel.TranslatePicker);
        TranslateLineMenu.OpenFrom(this, viewModel);
        ModesPickerPanel.Host(this, ModesPickerPopup, ModesPickerPanel, viewModel.ModesPicker,
            () => (ModesAnchor(), false));
        TranslatePickerPopup.Opened += (_, _) => PlaceTranslatePicker();
        TranslatePickerPanel.SizeChanged += (_, _) => PlaceTranslatePicker();
    }

    /// <summary>
    /// Runs on open and on every panel resize. A popup without a parent has no frame to offset
    /// against, so it is left where it is.
    /// </summary>
    private void PlaceTranslatePicker()
    {
        if (TranslatePickerPopup.Parent is not FrameworkElement host)
        {
            return;
        }

        var panel = TranslatePickerPanel;
        // The popup's width includes the panel's margins, so centring and clamping use the full
        // footprint.
        var pop = panel.ActualWidth + panel.Margin.Left + panel.Margin.Right;
        // The host's origin seen from the pill. Offsets below are worked out relative to the pill
        // and shifted by this at the end.
        var top = host.TransformToVisual(TranslatePill).TransformPoint(new(0, 0));
        // The panel hangs centred from the menu's pill — the menu's own rule (TranslateLineMenu.Place).
        var cx = Math.Round((TranslatePill.ActualWidth - pop) / 2);
        // Starting 4 above the pill's bottom makes the panel overlap the pill by 4. The
        // above/below room uses the same 4.
        var cy = TranslatePill.ActualHeight - 4;

        // The panel rides beside the window (TranslateLineMenu.Place's own rule): height clamps to
        // the screen and its top follows the pill, falling back only when that run would leave.
        if (ScreenRoom.Of(TranslatePill) is var (pill, page))
        {
            var below = page.Bottom - (pill.Bottom - 4);
            var above = pill.Top + 4 - page.Top;
            // Opens on a side only if that side has the panel's rest height plus 360.
            var wanted = panel.Rest + 360;
            if (below >= wanted)
            {
                panel.Fit(below);
            }
            else if (above >= wanted)
            {
                panel.Fit(above);
                // Opening upward, the panel's bottom lands 4 below the pill's top, the mirror of
                // the downward overlap.
                cy = 4 - panel.ActualHeight;
            }
            else
            {
                panel.Fit(page.Height);
                // With neither side roomy, the top prefers the pill's bottom, is pulled up until
                // the bottom fits, and never goes above the page top. Subtracting pill.Top makes
                // it pill-relative again.
                cy = Math.Max(page.Top, Math.Min(pill.Bottom - 4, page.Bottom - panel.ActualHeight)) - pill.Top;
            }

            // Screen x is clamped into the page, then made pill-relative. The Max keeps the upper
            // bound at or above the lower one when the panel is wider than the page, because
            // Math.Clamp throws when min exceeds max.
            cx = Math.Clamp(pill.Left + cx, page.Left, Math.Max(page.Left, page.Right - pop)) - pill.Left;
        }

        TranslatePickerPopup.HorizontalOffset = cx - top.X;
        TranslatePickerPopup.VerticalOffset = cy - top.Y;
    }

    public CallViewModel ViewModel { get; }

    private const double CardsEdgeFade = 12;

    // The trailing honest-tail run rises to within this fraction of the host of the region's top —
    // the share the earlier exchange stays in view at, so the bubble a reply lands above reads
    // ("The turn reads whole"). The run the reply renders beneath stays measurable down to the
    // floor, where the cards' own fade carries it off the screen.
    private const double HeldAboveShare = 0.6;
    private const double HeldAboveFloor = 140;
    private const double TranscriptKeeps = 96;

    private readonly Microsoft.UI.Xaml.DispatcherTimer clock = new() { Interval = TimeSpan.FromSeconds(1) };
    private readonly Cortex.App.Call.TranscriptFollow follow;
    private string? announcedNotice;
    private string? announcedNotesStatus;
    private bool announcedMode;
    private bool announcedTranslate;
    private bool cardsScroll;
    private double cardsMaxHeight;
    private double composerHeight = 104;
    private FrameworkElement? modesAnchor;
    private Action<IslandSwitchTarget>? islandSwitch;
    private void Proportion(double width, double height)
    {
        // Every breakpoint lives in CallStageMetrics; this method only applies them.
        var metrics = new CallStageMetrics(width, height);
        var orb = new CallOrbMetrics(width, height);
        Header.MinHeight = metrics.PanelTop;
        OrbButton.Width = orb.Orb;
        OrbButton.Height = orb.Orb;
        OrbButton.Margin = new(0, orb.OrbTop, 0, 0);
        CallLine.Margin = new(0, orb.LineGap, 0, 0);
        var pillMargin = Thick(metrics.ModeMargin);
        TalkPill.Margin = TranslatePill.Margin = DesktopPill.Margin =
            CodingPillStack.Margin = DictationPill.Margin = NotesPillStack.Margin = pillMargin;
        Panel.Margin = new(metrics.PanelLeading, 0, metrics.PanelTrailing, 0);
        Panel.CornerRadius = new(metrics.PanelRadius, metrics.PanelRadius, 0, 0);
        TranscriptStack.Margin = new(metrics.Inset, 28, metrics.Inset, 4);
        NotesAbove.Margin = new(metrics.Inset, 24, metrics.Inset, 4);
        StatusRow.Margin = new(metrics.Inset, 8, metrics.Inset, 8);
        // The cards are a strip, not a stage (D-0036's bounded surface): the Header's MinHeight owns
        // the orb's clear zone, the cards' own natural height fills what's between, and their fade
        // only takes effect once the content actually scrolls.
        cardsMaxHeight = metrics.CardsMaxHeight;
        Cards.MaxHeight = metrics.CardsMaxHeight;
        // The top inset appears only while the cards scroll, so non-scrolling content sits flush.
        CardStack.Margin = new Thickness(metrics.Inset, cardsScroll ? CardsEdgeFade : 0, metrics.Inset, 0);
        ComposerBox.Margin = new(metrics.Inset, 0, metrics.Inset, metrics.Inset);
        composerHeight = metrics.ComposerHeight;
        ReflectComposer();
        Sides.Margin = Thick(metrics.SideMargin);
        EndPill.Margin = new(0, 16, metrics.EndTrailing, 0);
        // The transcript's own breakpoints, derived from the same width the panel is proportioned
        // against (so widening the window widens the columns): CallLayout is the named read surface.
        CallLayout.Set(metrics.BubbleMaxWidth, metrics.LineMaxWidth, metrics.CardMaxWidth);
        // The hairline at the panel's own radius, so the top corners follow the panel's curvature.
        TranscriptFade.Attach(Artwork, (Brush)Application.Current.Resources["FrostedCallPanelBrush"],
            metrics.PanelRadius, CallFadeEdges.Top);
        // Must run after the widths are set. It returns early if the call line has no text yet.
        Compact(metrics.Compact);
    }

    private void Compact(bool compact)
    {
        // The control row's pills and the controls' own labels (the Call's own strip — its mode text
        // sizes bind its own labels, not the stage's).
        var smaller = compact ? "SagaSubheadlineSize" : "SagaBodySize";
        foreach (var pill in Sides.Children.OfType<FrameworkElement>())
        {
            pill.Width = pill.Height = compact ? 36 : 48;
            if (pill is ContentControl { Content: TextBlock pillText })
            {
                pillText.FontSize = Metric(smaller);
            }
        }

        var lines = CallLine.Children.OfType<TextBlock>().ToArray();
        if (lines.Length == 0)
        {
            return;                                         // not yet laid out — nothing to size
        }

        // The first line is the label, and every later line is an action sized one step larger.
        lines[0].FontSize = Metric(compact ? "SagaFootnoteSize" : "SagaSubheadlineSize");
        foreach (var action in lines.Skip(1))
        {
            action.FontSize = Metric(compact ? "SagaSubheadlineSize" : "SagaHeadlineSize");
            action.FontWeight = compact ? FontWeights.Medium : (global::Windows.UI.Text.FontWeight)Application.Current.Resources["SagaHeadlineWeight"];
        }
    }

    private static Thickness Thick(CallInsets insets) => new(insets.Left, insets.Top, insets.Right, insets.Bottom);

    private void ReflectComposer()
    {
        var editing = ViewModel.IsComposing;
        ComposerBox.Background = editing ? (Brush)Application.Current.Resources["CallFrostedBrush"] : null;
        ComposerBox.BorderBrush = editing ? (Brush)Application.Current.Resources["FrostedBorderBrush"] : null;
        ComposerBox.Padding = editing ? new(CardsEdgeFade, CardsEdgeFade, CardsEdgeFade, 8) : new(CardsEdgeFade, 0, CardsEdgeFade, 8);
        // NaN lets the height size to content when not composing. The height is 104 until the
        // first Proportion.
        ComposerBox.Height = editing ? composerHeight : double.NaN;
    }

    private void Tick()
    {
        var startedAt = ViewModel.CallStartedAt;
        // Elapsed time is recomputed from the start time on every tick, so late ticks don't drift
        // the clock.
        Clock.Text = TranscriptEntry.Clock(startedAt is { } started
            ? Cortex.Core.Screens.ScreensStill.Clock.GetUtcNow() - started
            : TimeSpan.Zero);
        // The timer only runs while a call has started and the view is loaded. Otherwise the clock
        // shows zero and stops.
        if (startedAt is not null && IsLoaded)
        {
            clock.Start();
        }
        else
        {
            clock.Stop();
        }
    }

    public static string PhotoUnavailable => CallControlRow.PhotoUnavailable;
    public static string PhotoTip(bool available) => available ? "Add a photo" : CallControlRow.PhotoUnavailable;

    private async void OnPhotoClick(object sender, RoutedEventArgs e)
    {
        try
        {
            if (await CallPhotoPicker.PickAsync(XamlRoot) is { } photo)
            {
                await ViewModel.SendPhotoAsync(photo);
            }
        }
        catch (Exception x)
        {
            AppLog.Write($"[photo] call screen photo failed: {x.GetType().Name} outcome=error");
        }
    }

    public static string ShareScreenUnavailable => CallControlRow.ShareScreenUnavailable;

    public static string TitleGlyph(bool notes) => notes ? "\uE70B" : "\uE717";

    public static string SummaryHeading => "Summary";

    public static string ActionItemsHeading => "Action items";

    public static string NotesSummary(object? payload) => (payload as NotesCard)?.Summary ?? "";

    public static string NotesActionItems(object? payload) => (payload as NotesCard)?.ActionItemsText ?? "";

    public static Microsoft.UI.Xaml.Visibility NotesSummaryShown(object? payload)
    {
        // Any payload that is not a notes card, including null, collapses the section.
        return payload is not NotesCard { HasSummary: true }
            ? Microsoft.UI.Xaml.Visibility.Collapsed : Microsoft.UI.Xaml.Visibility.Visible;
    }

    public static Microsoft.UI.Xaml.Visibility NotesActionItemsShown(object? payload)
    {
        return payload is not NotesCard { HasActionItems: true }
            ? Microsoft.UI.Xaml.Visibility.Collapsed : Microsoft.UI.Xaml.Visibility.Visible;
    }

}
