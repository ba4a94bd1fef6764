#nullable enable
using System;
using System.Linq;
using System.Numerics;
using Cortex.App.DemoMode;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.App.Shell.Studio;
using Cortex.App.Theme;
using Cortex.Core.Screens;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.UI.ViewManagement;

namespace Cortex.App.Pages.Home;

/// <summary>
/// The front of the window in demo mode.
/// 
/// It tells you what the PC is going to do, shows what stays on it and what goes to
/// the cloud, and leaves the choice of which tour to run to the tester.
/// 
/// The layout is fitted to the window's width, and squeezed step by step when the
/// stage would otherwise be taller than the height it is given.
/// </summary>
public sealed partial class DemoFrontHero : UserControl
{
    /// <summary>The smallest headline the window allows.</summary>
    private const double SmallestHeadline = 34;

    private const double HeadlineEms = 9.8;

    /// <summary>
    /// The hero's side padding once the status is stacked under the copy, and the
    /// gap the figure keeps to its right there.
    /// </summary>
    private const double StackedHeroAcross = 32d;

    /// <summary>
    /// The narrowest headline column that still leaves room for the status to sit
    /// to its right. Below it the status wraps onto its own row.
    /// </summary>
    private const double NarrowestWords = 49 * 8;

    /// <summary>
    /// The narrowest a tour line is worth reading on.
    /// 
    /// Below it the side art drops off rather than continuing to take the width from
    /// the line.
    /// </summary>
    private const double NarrowestCardLine = 140d;

    /// <summary>The narrowest a card may be side by side before the tours stack.</summary>
    private const double NarrowestCard = 150d;

    /// <summary>
    /// The most squeeze passes made before the layout is left as it is and the
    /// window scrolls instead.
    /// </summary>
    private const int MostSqueeze = 3;

    /// <summary>The lift for a card that can run and has the pointer over it.</summary>
    private const float Rise = 2f;

    private readonly Thickness heroPadding;
    private readonly double heroGap;
    private readonly double statusWidth;
    private readonly (FrameworkElement Cell, int Column, int Row)[] tourCells;
    private readonly TourCard[] cards;

    /// <summary>The card under the pointer.</summary>
    private TourCard? pointedCard;

    /// <summary>The card the backlight is currently on, so the same card is never lit twice.</summary>
    private TourCard? litCard;

    /// <summary>
    /// Whether Loaded has run before, so a later Loaded knows the page is being shown again.
    /// </summary>
    private bool shown;

    /// <summary>
    /// Which layout the status column is in, or null before it has been laid out.
    /// 
    /// It is only changed when the width crosses the line, so re-measuring at one
    /// width never toggles it.
    /// </summary>
    private bool? statusBeside;

    /// <summary>Whether the tours are one tall card or three side by side, or null before they have been placed.</summary>
    private bool? toursStacked;

    public DemoFrontHero(DemoFrontViewModel front)
    {
        Front = front;
        InitializeComponent();
        // Read once here, before Fit and PlaceStatus overwrite these, so every later layout starts
        // from the XAML values.
        heroPadding = Hero.Padding;
        heroGap = Hero.ColumnSpacing;
        statusWidth = StatusColumn.Width.Value;

        // The tours are sibling cells on one grid. Each keeps the column and row it
        // was written in, so the cards can be restacked one under another.
        tourCells = Tours.Children.Cast<FrameworkElement>()
            .Select(cell => (Cell: cell, Column: Grid.GetColumn(cell), Row: Grid.GetRow(cell)))
            .ToArray();
        // Card looks its cells up in tourCells, so this has to come after tourCells is filled.
        // Each index is the tour's Grid.Column in the XAML.
        cards =
        [
            Card(0, DictateGlass, DictateStart, front.Dictate),
            Card(1, MeetingGlass, MeetingStart, front.Meeting),
            Card(2, TalkGlass, TalkStart, front.Talk),
        ];

        // handledEventsToo: the controls on the cards handle pointer events themselves,
        // and the hover still has to follow the pointer across them.
        Tours.AddHandler(PointerMovedEvent, new PointerEventHandler(OnToursPointerMoved), true);
        Tours.AddHandler(PointerExitedEvent, new PointerEventHandler(OnToursPointerExited), true);
        Tours.AddHandler(PointerCanceledEvent, new PointerEventHandler((_, _) => Hover(null)), true);

        // The tap is the card itself, not only its button, so the whole card is a
        // target rather than one small button.
        Tours.Tapped += OnCardTapped;

        Unloaded += (_, _) =>
        {
            foreach (var card in cards)
            {
                card.Tour.StartCommand.CanExecuteChanged -= OnCanStartChanged;
            }

            // Drops the hover so no card is left lit when the page comes back.
            Hover(null);
        };

        // A new height ceiling changes how far the layout has to squeeze.
        RegisterPropertyChangedCallback(MinHeightProperty, (_, _) => Lay(Art.ActualWidth));

        Loaded += (_, _) =>
        {
            if (shown)
            {
                // Coming back to the page: new images over the same sources so the
                // art is shown again.
                if (ArtBrush.ImageSource is BitmapImage artImage && artImage.UriSource is { } artSource)
                {
                    ArtBrush.ImageSource = new BitmapImage(artSource);
                }

                foreach (var image in new[] { DictateArt, MeetingArt, TalkArt })
                {
                    Reload(image);
                }
            }

            // Set after the check, so the first Loaded leaves the freshly loaded images alone.
            shown = true;

            foreach (var card in cards)
            {
                // Whether a tour can start changes while the page is up, not only at
                // startup, so it is the command's guard that decides which card lights.
                card.Tour.StartCommand.CanExecuteChanged -= OnCanStartChanged;
                // The removal just above keeps one handler per command however many times Loaded
                // runs.
                card.Tour.StartCommand.CanExecuteChanged += OnCanStartChanged;
            }

            // Called on every Loaded, the first and each return.
            Front.Shown();
        };
    }

    public DemoFrontViewModel Front { get; }

    /// <summary>The readiness mark, in the theme's own brushes.</summary>
    public Brush Dot(StudioDotTone tone) => (Brush)Application.Current.Resources[tone switch
    {
        StudioDotTone.Ready => "DemoReady",
        StudioDotTone.Held => "DemoNotReady",
        _ => "DemoInk50",
    }];

    /// <summary>
    /// Builds a new BitmapImage over the image's own UriSource, so it is decoded and
    /// shown again.
    /// </summary>
    private static void Reload(Image image)
    {
        if (image.Source is BitmapImage source && source.UriSource is { } uri)
        {
            image.Source = new BitmapImage(uri);
        }
    }

    private TourCard Card(int column, GlassPanel glass, Button start, DemoRowViewModel tour)
    {
        var cells = tourCells.Where(cell => cell.Column == column).Select(cell => cell.Cell).ToArray();

        foreach (var cell in cells)
        {
            // Lets the lift set in Show ease over the glass's light fade rather than jump.
            cell.TranslationTransition = new Vector3Transition { Duration = GlassPanel.LightFade };
        }

        return new TourCard(glass, start, tour, cells);
    }

    private static bool Animates => !ScreensStill.On && new UISettings().AnimationsEnabled;

    private void OnToursPointerMoved(object sender, PointerRoutedEventArgs e)
    {
        // Only a mouse hovers; touch and pen have nothing to light until they tap.
        Hover(e.Pointer.PointerDeviceType == Microsoft.UI.Input.PointerDeviceType.Mouse
            ? CardUnder(glass => e.GetCurrentPoint(glass).Position)
            : null);
    }

    private void OnToursPointerExited(object sender, PointerRoutedEventArgs e)
    {
        // Pointer exited fires when a child captures the pointer to deliver its own
        // events, so this can not tell "into a child" from "out of the stage". Ask
        // where the pointer is, and only end the hover when it is genuinely no
        // longer over the tours.
        var surface = XamlRoot?.Content;

        // The topmost element at the point decides, and when there is none the hover ends.
        if (surface == null ||
            !Within(Tours, VisualTreeHelper.FindElementsInHostCoordinates(e.GetCurrentPoint(surface).Position, surface).FirstOrDefault()))
        {
            Hover(null);
            return;
        }

        OnToursPointerMoved(sender, e);
    }

    /// <summary>Whether the element is the ancestor itself or inside it.</summary>
    private static bool Within(UIElement ancestor, DependencyObject? element)
    {
        while (element != null)
        {
            if (element == ancestor) return true;

            element = VisualTreeHelper.GetParent(element);
        }

        return false;
    }

    private void OnCardTapped(object sender, TappedRoutedEventArgs e)
    {
        // The start button's own tap is its, and it routes the flow off it. Everything
        // else on a card is decoration and the card is the route.
        for (var origin = e.OriginalSource as DependencyObject; origin != null && origin != Tours; origin = VisualTreeHelper.GetParent(origin))
        {
            // Any button between the tapped element and the tours keeps the tap for itself.
            if (origin is ButtonBase) return;
        }

        // Taps outside every glass, or on a card whose tour can not start, are left unhandled.
        if (CardUnder(e.GetPosition) is not { } card || !card.Tour.StartCommand.CanExecute(null)) return;

        e.Handled = true;
        card.Tour.StartCommand.Execute(null);
    }

    /// <summary>
    /// The card whose glass the pointer is over, or null.
    /// 
    /// The glass is the whole tour, so nothing the card shows is left out of what is
    /// clickable.
    /// </summary>
    private TourCard? CardUnder(Func<UIElement, global::Windows.Foundation.Point> pointer) =>
        cards.FirstOrDefault(card =>
        {
            var point = pointer(card.Glass);
            // Measured in each glass's own coordinates with the far edges excluded; the first card
            // that contains the point wins.
            return point.X >= 0 && point.Y >= 0 && point.X < card.Glass.ActualWidth && point.Y < card.Glass.ActualHeight;
        });

    private void Hover(TourCard? card)
    {
        // The pointed card is kept even when it can not start, so it lights as soon as its command
        // can run, without the pointer moving.
        pointedCard = card;

        Relight();
    }

    private void OnCanStartChanged(object? sender, EventArgs e) => Relight();

    private void Relight()
    {
        // A card that can not be started is not something the pointer is acting on.
        Light(pointedCard?.Tour.StartCommand.CanExecute(null) == true ? pointedCard : null);
    }

    private void Light(TourCard? card)
    {
        // Moving within one card returns here, so its face and lift are not set again on every
        // pointer move.
        if (card == litCard) return;

        var previous = litCard;

        litCard = card;

        // The old card dims before the new one lights.
        if (previous != null) Show(previous, false);
        if (card != null) Show(card, true);
    }

    /// <summary>
    /// Sets one card's face. With animations switched off the card still lights;
    /// only the lift falls away.
    /// </summary>
    private void Show(TourCard card, bool lit)
    {
        var animate = Animates;

        card.Glass.Light(lit, animate);
        card.Start.Background = (Brush)Application.Current.Resources[lit ? "DemoTourLit" : "DemoTourFill"];

        // A Rise of 2 lifts the card by 2; with animations off it stays at rest.
        var translation = lit && animate ? new Vector3(0, -Rise, 0) : Vector3.Zero;

        foreach (var cell in card.Cells)
        {
            cell.Translation = translation;
        }
    }

    private void OnSized(object sender, SizeChangedEventArgs e)
    {
        // Rounds the art's corners to the size it now has.
        RoundedClip.Set(Art, 0, 0, e.NewSize.Width, e.NewSize.Height, 16);

        Lay(e.NewSize.Width);
    }

    /// <summary>
    /// Lays the page out for the width, then squeezes it harder while the stage is
    /// taller than the height it is given, up to <see cref="MostSqueeze"/> passes.
    /// </summary>
    private void Lay(double width)
    {
        // Before the first layout the width is 0, and the MinHeight callback can ask for a lay
        // then.
        if (width <= 0)
        {
            return;
        }

        // Without a height to fit there is nothing to squeeze for.
        var ceiling = MinHeight > 0 ? MinHeight : double.PositiveInfinity;

        for (var squeeze = 0; ; squeeze++)
        {
            Fit(Math.Min(width, Stage.MaxWidth), squeeze);

            // The last pass is what the layout ends on; past it the window scrolls.
            if (squeeze == MostSqueeze || double.IsPositiveInfinity(ceiling))
            {
                return;
            }

            // Measure the stage at the width just applied and stop once it fits.
            Stage.Measure(new global::Windows.Foundation.Size(width, double.PositiveInfinity));

            if (Stage.DesiredSize.Height <= ceiling)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Places the stage, the hero and the tours for `width`.
    /// 
    /// `squeeze` is `0` for an ordinary fit and up to 3 once a height target has
    /// been exceeded; each pass gives up padding and headline size for height.
    /// </summary>
    private void Fit(double width, int squeeze)
    {
        // The stage's sides step down with the width; its top and bottom follow
        // them unless a squeeze pass asks for less.
        var sides = width >= 1200 ? 48 : width >= 860 ? 32 : 24;
        // At width 1000 the sides and the top are both 32; any squeeze pass brings the top and
        // bottom down to 24.
        var stage = squeeze >= 1 ? 24 : width >= 1200 ? 40 : sides;

        Stage.Padding = new Thickness(sides, stage, sides, stage);
        Stage.Spacing = squeeze >= 1 ? 24 : 32;
        var column = width - 2 * sides;

        // What the copy has once the status column, the rule and the gaps either
        // side of it are taken.
        var words = column - heroPadding.Left - heroPadding.Right - statusWidth - 2 * heroGap - 1;
        var beside = words >= NarrowestWords;

        if (!beside)
        {
            // 64 is StackedHeroAcross on each side, the hero padding once the status is stacked.
            words = column - 64;
        }

        PlaceStatus(beside);

        // The hero keeps its own padding while the status sits beside the copy and
        // the page is not squeezed hard.
        var roomy = beside && squeeze < 2;
        // Roomy keeps the XAML top padding; beside but squeezed twice gives 28, and stacked gives
        // 24.
        var heroTop = roomy ? heroPadding.Top : beside ? 28 : 24;
        var heroSide = beside ? heroPadding.Left : StackedHeroAcross;

        Hero.Padding = new Thickness(heroSide, heroTop, heroSide, heroTop);

        Body.Margin = new Thickness(0, roomy ? 20 : 16, 0, 0);
        Actions.Margin = new Thickness(0, roomy ? 28 : 20, 0, 0);

        var largest = beside
            ? (squeeze < 2 ? 52 : squeeze == 2 ? 44 : 40)
            : (squeeze < 2 ? 40 : 36);

        // A 491 copy column gives 491 / 9.8 ≈ 50.1, under the cap of 52. The headline holds at 34
        // once the copy is narrower than about 333.
        var headline = Math.Clamp(words / HeadlineEms, SmallestHeadline, largest);

        Headline.FontSize = headline;
        Headline.LineHeight = Math.Round(headline * 1.05, 1);

        // The tours share the column three ways; below the narrowest card they
        // stack and each takes the whole column.
        var inset = DictateTitle.Margin.Left;
        // The inset comes off both sides of each card. A 936 column gives (936 - 24) / 3 - 40 =
        // 264, and under a 594 column the result drops below 150 and the tours stack.
        var tours = (column - 2 * Tours.ColumnSpacing) / 3 - 2 * inset;
        var stacked = tours < NarrowestCard;

        StackTours(stacked);

        if (stacked)
        {
            tours = column - 2 * inset;
        }

        // The art only stays while the line beside it keeps enough width to read.
        var line = tours - DictateArt.Width - DictateArt.Margin.Left;
        var art = line >= NarrowestCardLine ? Visibility.Visible : Visibility.Collapsed;

        foreach (var image in new[] { DictateArt, MeetingArt, TalkArt })
        {
            image.Visibility = art;
        }
    }

    private void PlaceStatus(bool beside)
    {
        // The wrap moves column and row membership rather than just showing and
        // hiding, so it runs once per state; every re-measure at one width returns
        // the single state rather than toggling it.
        if (statusBeside == beside)
        {
            return;
        }

        statusBeside = beside;

        // This 1 is the rule's width that Fit subtracts from the copy.
        RuleColumn.Width = new GridLength(beside ? 1 : 0);
        // Uses the width captured at construction, since this column is set to 0 while stacked.
        StatusColumn.Width = new GridLength(beside ? statusWidth : 0);
        // The gaps go to zero with the rule and status columns, so those columns leave no empty
        // space.
        Hero.ColumnSpacing = beside ? heroGap : 0;
        Hero.RowSpacing = beside ? 0 : 16;

        // The rule separates the copy from the status, upright beside it and across
        // the hero when the status is stacked under the copy.
        Grid.SetRow(Rule, beside ? 0 : 1);
        Grid.SetColumn(Rule, beside ? 1 : 0);
        // Beside, the rule stretches with its row; stacked it needs its own height.
        Rule.Height = beside ? double.NaN : 1;

        Grid.SetRow(Status, beside ? 0 : 2);
        Grid.SetColumn(Status, beside ? 2 : 0);

        // Beside, the blocked line sits under the start button across both columns; stacked, it
        // sits to the button's right.
        Grid.SetRow(Why, beside ? 1 : 0);
        Grid.SetColumn(Why, beside ? 0 : 1);
        Grid.SetColumnSpan(Why, beside ? 2 : 1);
        Why.Margin = beside ? new Thickness(0, 20, 0, 0) : new Thickness(20, 0, 0, 0);

        StatusHead.Margin = new Thickness(0, 0, 0, beside ? 16 : 12);

        Grid.SetColumnSpan(Figure, beside ? 2 : 1);
        Figure.Margin = beside ? new Thickness(0, 4, 0, 16) : new Thickness(0, 0, StackedHeroAcross, 0);
        Figure.Spacing = beside ? 6 : 4;

        FigureText.FontSize = beside ? 56 : 40;
        FigureText.LineHeight = beside ? 60 : 44;

        // Beside the copy the parts run under the figure; stacked they sit to its right.
        Grid.SetRow(PartRows, beside ? 2 : 1);
        Grid.SetColumn(PartRows, beside ? 0 : 1);
        Grid.SetColumnSpan(PartRows, beside ? 2 : 1);

        // Two templates for the part rows: a roomy one beside the copy and a tight one stacked.
        PartRows.ItemTemplate = (DataTemplate)Resources[beside ? "DemoPartRow" : "DemoPartRowTight"];
        PartRowsLayout.Spacing = beside ? 10 : 5;

        // The wifi line only has room while the status sits beside the copy.
        WifiSlot.Visibility = beside ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Puts the three tours side by side, or one under another with a spacing row
    /// between them. Each tour takes four rows either way.
    /// </summary>
    private void StackTours(bool oneARow)
    {
        if (toursStacked == oneARow)
        {
            return;
        }

        toursStacked = oneARow;

        // Stacked cards keep the same gap between them vertically as they had across.
        var rowSpacing = Tours.ColumnSpacing;

        // Rebuilt from nothing, so the tracks never depend on the previous state.
        Tours.ColumnDefinitions.Clear();
        Tours.RowDefinitions.Clear();

        for (var track = 0; track < (oneARow ? 1 : 3); track++)
        {
            Tours.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        }

        // Side by side this builds four rows. Stacked it builds three blocks of four with a
        // spacing row between them, fourteen in all.
        for (var block = 0; block < (oneARow ? 3 : 1); block++)
        {
            if (block > 0)
            {
                Tours.RowDefinitions.Add(new RowDefinition { Height = new GridLength(rowSpacing) });
            }

            for (var card = 0; card < 4; card++)
            {
                Tours.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
        }

        // Stacked, each tour's four rows start after the tours above it and their spacing rows.
        foreach (var (cell, column, row) in tourCells)
        {
            Grid.SetColumn(cell, oneARow ? 0 : column);
            // Stacked, each tour's block is four rows plus one spacing row. The third tour's
            // button row 3 then lands on 2 * 5 + 3 = 13, the last of the fourteen rows.
            Grid.SetRow(cell, oneARow ? column * 5 + row : row);
        }
    }

    /// <summary>One tour on the stage: its glass, its start button, the tour it runs and the cells it is made of.</summary>
    private sealed record TourCard(GlassPanel Glass, Button Start, DemoRowViewModel Tour, FrameworkElement[] Cells);
}
