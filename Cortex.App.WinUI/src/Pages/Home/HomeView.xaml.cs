using System.ComponentModel;
using Cortex.App.Controls;
using Cortex.App.DemoMode;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Cortex.App.Theme;

namespace Cortex.App.Pages.Home;

/// The Assistant surface in its own right.
public sealed partial class HomeView : UserControl
{
    private readonly DispatcherQueueTimer minute;
    private double inspirationWidth;
    /// The frame holds a constant dark gutter behind the floating page, so the demo face
    /// stays inset from the window even while it fills the page.
    private const double DemoFrontInset = 24;
    private UIElement? hero;
    private DemoFrontHero? demoFront;
    private DemoSettingsView? demoSettings;
    private StudioFrame? frame;
    private const double StudioSectionGap = 40;
    private const double StudioTitleGap = 16;
    private const double StudioArtSize = 76;
    private readonly List<Button> suggestionCards = [];

    public HomeView(HomeViewModel viewModel)
    {
        ViewModel = viewModel;
        InitializeComponent();
        // The needs-you cards' Review reaches the page's commands through its DataContext.
        DataContext = viewModel;

        EmptyState.Title = "Talk to the assistant";
        EmptyState.Message = "Ask a question, set a reminder, catch up on your day — just start talking and the assistant handles the rest.";
        EmptyState.PrimaryTitle = "Start a conversation";
        EmptyState.PrimaryCommand = viewModel.StartCallCommand;

        if (viewModel.Studio is { } studio) DressForStudio(studio);

        // A human clock, not a frame clock — day parts turn at the next minute.
        minute = DispatcherQueue.GetForCurrentThread().CreateTimer();
        minute.Interval = TimeSpan.FromMinutes(1);
        minute.Tick += (_, _) =>
        {
            viewModel.Tick();
            viewModel.Studio?.Tick();
        };

        // The face lives on this page, so its demo lifetime is the page's — not a window's.
        Loaded += (_, _) =>
        {
            viewModel.Start();
            minute.Start();
            if (viewModel.StudioSections is { } studioSections)
            {
                TitleForStudio();
                studioSections.Refresh();
            }
            if (viewModel.Demo is { } demo)
            {
                // Loaded can fire again after Unloaded, so each handler is removed before it is
                // added to keep exactly one subscription per source.
                demo.PropertyChanged -= OnDemoChanged;
                demo.PropertyChanged += OnDemoChanged;
                if (viewModel.DemoSettings is { } settings)
                {
                    settings.PropertyChanged -= OnDemoChanged;
                    settings.PropertyChanged += OnDemoChanged;
                }
            }
            ShowDemoFront();
        };
        // Refitting on resize is wired only when a demo exists, and stays wired for the page's
        // lifetime.
        if (viewModel.Demo is not null)
            Scroller.SizeChanged += (_, _) => FitDemoFront();
        // Also runs at construction, so a demo already playing shows its face before the first
        // Loaded.
        ShowDemoFront();
    }

    // The page's XAML names this for its Unloaded.
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        ViewModel.Stop();
        minute.Stop();
        if (ViewModel.Demo is { } demo) demo.PropertyChanged -= OnDemoChanged;
        if (ViewModel.DemoSettings is { } settings) settings.PropertyChanged -= OnDemoChanged;
    }

    private void OnDemoChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only the string "IsShown" is compared, so the settings view model's own IsShown change
        // also matches and swaps its face in or out.
        if (e.PropertyName is nameof(DemoFrontViewModel.IsShown)) ShowDemoFront();
    }

    /// Swaps the hero for the demo face whole while a demo plays and swaps it back when
    /// nothing does, so the empty-conversation hero stays the one face the app ships with.
    private void ShowDemoFront()
    {
        if (ViewModel.Demo is not { } demo || Column.Children.Count == 0) return;

        if (demo.IsShown)
        {
            var face = DemoFace(demo);
            // The swap and the scroll reset happen only when the face actually changes, so
            // repeated property changes leave the scroll position alone.
            if (!ReferenceEquals(Column.Children[0], face))
            {
                // Switching between the two demo faces must not record a demo face as the hero, or
                // the real hero could never be put back.
                if (!IsDemoFace(Column.Children[0])) hero = Column.Children[0];
                Column.Children[0] = face;

                // The hero sits on a centred page, so a freshly shown face opens there too.
                Scroller.ChangeView(null, 0, null, disableAnimation: true);
            }
            Sections.Visibility = Visibility.Collapsed;
            Widen(demo: true);
            FitDemoFront();
            return;
        }

        // Restores only when a hero was captured and a demo face holds the slot, so a page that
        // never showed a demo keeps its own first child.
        if (hero is not null && IsDemoFace(Column.Children[0])) Column.Children[0] = hero;
        Sections.Visibility = Visibility.Visible;
        Widen(demo: false);
    }

    /// The solo face is the full height face; while the settings name it shares the face's
    /// left side with the settings column, indented like the work behind the glass.
    private UIElement DemoFace(DemoFrontViewModel demo)
    {
        // Outside Studio there is no frame gutter, so the sides take 28; top and bottom always
        // take 24.
        var inset = ViewModel.Studio is null ? 28 : DemoFrontInset;
        var margin = new Thickness(inset, DemoFrontInset, inset, DemoFrontInset);
        if (ViewModel.DemoSettings is { IsShown: true } settings)
            return demoSettings ??= new DemoSettingsView(settings) { Margin = margin };
        return demoFront ??= new DemoFrontHero(demo) { Margin = margin };
    }

    /// The face views the page keeps: the transcript only ever swaps between them.
    private bool IsDemoFace(UIElement element) =>
        ReferenceEquals(element, demoFront) || ReferenceEquals(element, demoSettings);

    /// The Studio frame edge to edge while a demo plays — only to ask for the room. The
    /// glass and the centred column do the fitting, and the frame must not fit while they
    /// work on it.
    private void Widen(bool demo)
    {
        // Outside Studio no frame exists, so widening is a no-op.
        if (frame is null) return;
        frame.FullWidth = demo;
        frame.InvalidateMeasure();
    }

    /// The demo face sizes from its scroller, and a scroller hands its owner an infinite
    /// height to measure in — so the face is told the height the window can hold instead.
    private void FitDemoFront()
    {
        // Before the first layout the height is 0, and sizing to it would collapse the face.
        if (Scroller.ActualHeight <= 0) return;
        // 48 is the face's top and bottom inset (24 + 24); a 800 tall scroller gives 752, clamped
        // at 0.
        var height = Math.Max(0, Scroller.ActualHeight - 48);
        // The solo face may grow past the window, so only its minimum is set; the settings view is
        // pinned to the height.
        if (demoFront is not null) demoFront.MinHeight = height;
        if (demoSettings is not null) demoSettings.Height = height;
    }

    public HomeViewModel ViewModel { get; }

    /// The app rail — found, not handed down.
    public ShellRail Rail => ShellRail.Current;

    // The brushes the close pill names.
    public static Microsoft.UI.Xaml.Media.Brush GlyphInk(Tone tone) =>
        (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources[
            tone == Tone.Danger ? "DangerBrush" : "TextSecondaryBrush"];

    /// A dismissible card leaves a lane for its close pill, so its title stops short of it.
    public static Thickness TitleInset(bool dismissible) =>
        new(0, 0, dismissible ? 20 : 0, 0);

    /// The hero and the rail stop being siblings then: the hero reads AROUND the rail.
    private void DressForStudio(StudioHeroViewModel studio)
    {
        // RebrandHeader must still be in Column, or IndexOf returns -1 and the indexer throws.
        Column.Children[Column.Children.IndexOf(RebrandHeader)] = new StudioHomeHero(studio)
        {
            Margin = new Thickness(0, 8, 0, 0),
        };

        // Lifts the sections' width cap so they span the frame.
        Sections.MaxWidth = double.PositiveInfinity;
        Sections.Padding = new Thickness(0, StudioSectionGap, 0, StudioSectionGap);

        // Nested StudioFrames stack their body gutter once per frame, so the page asks for
        // its margin once, here at the root. Every card above is written to run its full
        // width inside it.
        Scroller.Content = null;
        frame = StudioFrame.Around(Column);
        Scroller.Content = frame;

        var resources = Application.Current.Resources;
        foreach (var title in new[] { SuggestionsTitle, RecentTitle, ImproveTitle, ListsTitle, NotesTitle })
        {
            title.Style = (Style)resources["StudioSectionTitle"];
            // The title rides its own row now that the link moved out of it.
            title.VerticalAlignment = VerticalAlignment.Center;
        }
        ImproveTitle.Margin = new Thickness(0, 0, 0, StudioTitleGap);
        foreach (var link in new[] { SeeMoreLink, RecentLink, ListsLink, NotesLink })
        {
            link.Style = (Style)resources["StudioOutlinePill"];
            // Out of the title's text row, beside it — the section breathes a little more.
            link.VerticalAlignment = VerticalAlignment.Center;
            link.Margin = new Thickness(12, 0, 0, 0);
        }
        // Every title row claims the title's line and carries the standard hand to the
        // bottom of the section — the row now holds a link that reaches four lines of
        // titles tall, and the head must not grow with it. See StudioSectionTitle.
        foreach (FrameworkElement head in new[] { RecentHead, ListsHead, NotesHead })
        {
            head.Margin = new Thickness(0, 0, 0, StudioTitleGap);
        }
        // The row wears Studio's standard hand.
        ListsRows.Margin = new Thickness(-16, 0, -16, 0);

        StudioEmptyArt.Content = StudioArt(Shell.Studio.StudioTexture.ForegroundOverview, "\uE8D6");
        // Inspiration is dropped in Studio; removing and re-adding Improve moves it to the end of
        // the list.
        SectionList.Children.Remove(InspirationSection);
        SectionList.Children.Remove(ImproveSection);
        SectionList.Children.Add(ImproveSection);
        foreach (var card in new FrameworkElement[] { MeetingUploadPrompt, OfflineNudge, GuestBanner, StudioEmptyCard, ListsSection })
            card.Margin = new Thickness(0, 0, 0, StudioSectionGap);
        foreach (var sections in new FrameworkElement[] { RecentSection, NotesSection })
            sections.Margin = new Thickness(0, 0, 0, 32);
        ImproveSection.Margin = new Thickness(0, 0, 0, 28);
    }

    private void TitleForStudio()
    {
        RecentTitle.Text = "Pick Up Where You Left Off";
        ListsTitle.Text = "Lists";
        NotesTitle.Text = "Notes";
        ImproveTitle.Text = "Improve";
    }

    /// Needs-you conversations wear the APP's painted tile exactly as they sit in the rail:
    /// `TaskArtwork` was derived from the same logo, so the desktop tile IS the header tile.
    /// No logo yet (an empty log) falls back to the room's warm chip.
    public static FrameworkElement NeedsYouArt(AppLogo? logo) => logo is null
        ? StudioArt(Shell.Studio.StudioTexture.PipelinesWarning, "\uE8EA")
        : new AppLogoTile(logo, StudioArtSize);

    /// Notes shows while the setting says so, except that a ROOM with nothing in it has no
    /// app to be Notes about.
    public static Visibility NotesShown(bool visible, bool empty) =>
        visible && !(StudioLook.IsOn && empty) ? Visibility.Visible : Visibility.Collapsed;

    private static Grid StudioArt(Shell.Studio.StudioTexture texture, string glyph)
    {
        var art = new Grid
        {
            Width = StudioArtSize,
            Height = StudioArtSize,
        };
        // The card's own warm field behind the passage — the room, not a hole in it.
        art.Children.Add(new StudioTextureView { Texture = texture });
        var symbol = new TextBlock
        {
            Style = (Style)Application.Current.Resources["IconText"],
            Text = glyph,
            FontSize = 24,
            Foreground = (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources["ArtworkTextBrush"],
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };
        art.Children.Add(symbol);
        // One tile shape everywhere the mark appears.
        RoundedClip.Set(art, 0, 0, StudioArtSize, StudioArtSize, 8);
        // The tile is decorative, so it is hidden from the automation tree.
        AutomationProperties.SetAccessibilityView(art, AccessibilityView.Raw);
        return art;
    }

    private void OnPromptChip(object sender, RoutedEventArgs e)
    {
        // A chip with any other DataContext, or a page without Studio sections, does nothing.
        if (((FrameworkElement)sender).DataContext is StudioPromptChip chip)
            ViewModel.StudioSections?.PickCommand.Execute(chip);
    }

    private void OnInspirationRowSized(object sender, SizeChangedEventArgs e)
    {
        // 56 comes off the row width before sizing, and the result is snapped to the display
        // scale; the stored width lets cards loaded later match.
        inspirationWidth = WpfRounding.Snap(InspirationCardSize.For(e.NewSize.Width - 56), XamlRoot?.RasterizationScale ?? 1);
        foreach (var card in suggestionCards) card.Width = inspirationWidth;
    }

    private void OnSuggestionCardLoaded(object sender, RoutedEventArgs e)
    {
        var card = (Button)sender;
        // A card can load more than once, so it is tracked only once.
        if (!suggestionCards.Contains(card)) suggestionCards.Add(card);
        // Before the row has first been sized, the card computes its width from the row's current
        // width.
        card.Width = inspirationWidth > 0 ? inspirationWidth
            : WpfRounding.Snap(InspirationCardSize.For(InspirationRow.ActualWidth - 56),
                XamlRoot?.RasterizationScale ?? 1);
    }

    private void OnInspirationWheel(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
    {
        var delta = e.GetCurrentPoint(InspirationRow).Properties.MouseWheelDelta;
        // The wheel never bubbles from the row: Shift scrolls the row sideways, otherwise the page
        // scrolls vertically. A positive delta (wheel up) lowers the offset.
        e.Handled = true;
        if (Microsoft.UI.Input.InputKeyboardSource.GetKeyStateForCurrentThread(global::Windows.System.VirtualKey.Shift)
                .HasFlag(global::Windows.UI.Core.CoreVirtualKeyStates.Down))
            InspirationRow.ChangeView(InspirationRow.HorizontalOffset - delta, null, null, disableAnimation: true);
        else
            Scroller.ChangeView(null, Scroller.VerticalOffset - delta, null, disableAnimation: true);
    }

    /// <summary>
    /// Throws InvalidCastException when the sender's DataContext is not a T.
    /// </summary>
    private static T Row<T>(object sender) => (T)((FrameworkElement)sender).DataContext;

    private void OnSuggestion(object sender, RoutedEventArgs e) => ViewModel.SuggestCommand.Execute(Row<SuggestionRow>(sender));
    private void OnPickFromPool(object sender, RoutedEventArgs e) => ViewModel.PickFromPoolCommand.Execute(Row<SuggestionRow>(sender));
    private void OnOpenCall(object sender, RoutedEventArgs e) => ViewModel.OpenCallCommand.Execute(Row<CallRow>(sender));
    private void OnOpenList(object sender, RoutedEventArgs e) => ViewModel.OpenListCommand.Execute(Row<ListRow>(sender));
    private void OnOpenNote(object sender, RoutedEventArgs e) => ViewModel.OpenNoteCommand.Execute(Row<NoteRow>(sender));
    private void OnOpenImprove(object sender, RoutedEventArgs e) => ViewModel.OpenImproveCommand.Execute(Row<ImproveCard>(sender));
    private void OnDismissImprove(object sender, RoutedEventArgs e) => ViewModel.DismissImproveCommand.Execute(Row<ImproveCard>(sender));
    private void OnScrimClick(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e) => ViewModel.ClosePoolCommand.Execute(null);

    private void OnCopyTranscript(object sender, RoutedEventArgs e)
    {
        // An empty transcript leaves the clipboard untouched.
        if (sender is FrameworkElement { Tag: CallRow row } && ViewModel.CopyTranscript(row) is { Length: > 0 } text)
            Shared.ClipboardText.TrySet(text);
    }

    private void OnDeleteCall(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { Tag: CallRow row })
            ViewModel.DeleteCallCommand.Execute(row);
    }

    /// The bottom bar is the page's command row.
    private AssistantBar CommandRow => AssistantBar;

    private void OnCommandRowSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // All three tests use the same current width, so each bar feature switches at its own
        // breakpoint independently.
        AssistantBar.SetWidthClass(
            Breakpoints.Test(BreakpointSet.CommandAskAction, CommandRow.ActualWidth),
            Breakpoints.Test(BreakpointSet.CommandRecentOpen, CommandRow.ActualWidth),
            Breakpoints.Test(BreakpointSet.CommandAttachmentNames, CommandRow.ActualWidth));
        AssistantBar.UpdateLayout();
    }

    private void OnAutomationPeersRequested(object sender, AutomationPeersRequestedEventArgs e)
    {
        e.Automation = HomeAutomation.Page();
    }

    /// Escape in the pool's search field closes the field and the pool.
    private void OnSearchKeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key != global::Windows.System.VirtualKey.Escape) return;
        e.Handled = true;
        SearchBarRow.Visibility = Visibility.Collapsed;
        ViewModel.ClosePoolCommand.Execute(null);
    }

    /// A recent call's row opens the call; its menu copies the transcript or deletes the call.
    private void OnRecentElementPrepared(ItemsRepeater sender, ItemsRepeaterElementPreparedEventArgs e)
    {
        if (e.Element is not RecentText text || sender.ItemsSourceView.GetAt(e.Index) is not CallRow row) return;
        BindCallRow(row, text, text.CopyTranscriptItem, text.DeleteItem, text.When, text.Outcome, text.Running, text.RunningText, text.Glyph, text.Heading);
        // A recycled row is prepared again: each handler is taken off before it is put on, so it runs once.
        text.Click -= OnOpenCall;
        text.Click += OnOpenCall;
        text.CopyTranscriptItem.Click -= OnCopyTranscript;
        text.CopyTranscriptItem.Click += OnCopyTranscript;
        text.DeleteItem.Click -= OnDeleteCall;
        text.DeleteItem.Click += OnDeleteCall;
    }

    /// A list's row opens the list.
    private void OnListsElementPrepared(ItemsRepeater sender, ItemsRepeaterElementPreparedEventArgs e)
    {
        if (e.Element is not ListText text) return;
        text.Click -= OnOpenList;
        text.Click += OnOpenList;
    }

    /// Enter in the bar asks the assistant what was typed, as a picked suggestion does.
    private void AskBar_Submitted(object? sender, string text) => ViewModel.SuggestCommand.Execute(new SuggestionRow("", text));

    /// Escape in the bar closes the pool of suggestions.
    private void AskBar_Cancelled(object? sender, EventArgs e) => ViewModel.ClosePoolCommand.Execute(null);

    /// The bar's primary button starts a call.
    private void AskBar_PrimaryInvoked(object? sender, EventArgs e) => ViewModel.StartCallCommand.Execute(null);

    /// A transcription is what a recorded meeting makes.
    private void AskBar_AttachmentTranscriptionInvoked(object? sender, EventArgs e) => ViewModel.RecordMeetingCommand.Execute(null);

    // Home holds no photo, file or model to hand to the assistant before a call (the call's own photo
    // button sends a photo), so these have nothing to do on this page.
    private void AskBar_AttachmentInvoked(object? sender, EventArgs e) { }
    private void AskBar_AttachmentPhotoInvoked(object? sender, EventArgs e) { }
    private void AskBar_AttachmentFileInvoked(object? sender, EventArgs e) { }
    private void AskBar_ModelMenuOpening(object? sender, MenuFlyout menu) { }
    private void AskBar_ModelSelected(object? sender, string model) { }
}

/// <summary>
/// Identity profile for the Home home skeleton (the accessibility tree, locate(1)
/// and UIA probe all read these). Per-chrome; never an agent interface.
/// </summary>
internal static class HomeAutomation
{
    /// <summary>The Home tab page itself (lower-camel id, composed structure path).</summary>
    public static UIProfile Page() => new(
        id: "home", name: "Home", kind: "section",
        summary: "Home: your agents, skills, suggested tasks and recent activity");

    public static UIProfile NeedsFolder() => new(
        id: "home.actionNeeded", name: "Needs you", kind: "section",
        summary: "Agent proposals waiting for review, approval or bulk actions");

    public static UIProfile Improve() => new(
        id: "home.improve", name: "Improve", kind: "section",
        summary: "Code review and trace analysis without skill discovery",
        actions: ["open", "focus", "scroll"]);

    public static UIProfile CommandRow() => new(
        id: "home.commandRow", name: "Ask Cortex command row", kind: "input",
        summary: "Top-of-Home command input and actions",
        actions: ["focus", "type", "clear", "dictate"]);

    /// <summary>
    /// Row ids extend their section's id, and nonOperablePath names that section, as in
    /// "home.improve.row" under "home.improve".
    /// </summary>
    public static UIProfile RecentRow() => new(
        id: "home.recent.row", name: "Home recent activity row", kind: "row",
        summary: "Select recent activity from Home",
        actions: ["open"], target: true, nonOperablePath: "home.recent",
        states: ["loaded", "selected", "focused"]);

    public static UIProfile ImproveRow() => new(
        id: "home.improve.row", name: "Home improve card row", kind: "row",
        summary: "Start review or analysis from Home Improve",
        actions: ["run"], target: true, nonOperablePath: "home.improve",
        states: ["loaded", "focused"]);

    public static UIProfile NeedsRow() => new(
        id: "home.actionNeeded.row", name: "Home agent proposal row", kind: "row",
        summary: "Act on a pending Home agent proposal",
        actions: ["setArkRole", "view", "view.url", "open.url"], target: true,
        nonOperablePath: "home.actionNeeded",
        states: ["loaded", "selected", "focused"]);
}
