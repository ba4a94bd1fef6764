using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Windows.System;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Shapes;
using Cortex.App.Island;
using Cortex.App.Pages.Notes;
using Cortex.App.Shared;
using Cortex.App.Shared.Audio;
using Cortex.App.ViewModels;
using Cortex.Core.Screens;
using Cortex.Core.Sessions.Translate;
using UISettings = Windows.UI.ViewManagement.UISettings;

namespace Cortex.App.Call;

public sealed partial class CallView : UserControl
{
    // ===== The Notes column's tiles =========================================

    /// <summary>The action-items list's place below the Facts rows — spaced only when
    /// the card shows a summary or lists.</summary>
    public static Thickness ActionItemsMargin(object payload)
    {
        // A payload that is not a NotesCard gets no margin.
        var card = payload as NotesCard;
        return card is { HasSummary: true } or { HasLists: true }
            ? new Thickness(0, CardsEdgeFade, 0, 0)
            : new Thickness(0);
    }

    /// <summary>A pane's membership board — a lists-less card reads one shared empty,
    /// not an allocation per tile.</summary>
    public static IReadOnlyList<IslandMeetingList> NotesLists(object payload) =>
        (payload as NotesCard)?.Lists ?? Array.Empty<IslandMeetingList>();

    /// <summary>The lists list's place — spaced only where both the summary and the
    /// lists are shown.</summary>
    public static Thickness ListsMargin(object payload) =>
        (payload as NotesCard) is { HasSummary: true, HasLists: true }
            ? new Thickness(0, CardsEdgeFade, 0, 0)
            : new Thickness(0);

    /// <summary>The capture control's dot, both faces.</summary>
    public static Brush? NotesDotStroke(bool recording) => CaptureStroke(!recording);
    /// <summary>
    /// Not recording reads as paused: a warning outline with a transparent fill.
    /// </summary>
    public static Brush? NotesDotFill(bool recording) => CaptureFill(!recording);

    /// <summary>The header's kind glyph and its visibility — blank and hidden when
    /// there is no icon.</summary>
    public static string NotesGlyph(MeetingStatusIcon? icon) => icon is { } kind ? NotesGlyphs.For(kind) : "";
    public static string RunsOnGlyph(MeetingRunsOn? runsOn) => runsOn is { } runner ? NotesGlyphs.For(runner) : "";
    public static Visibility IfNotesIcon(MeetingStatusIcon? icon) => icon is null ? Visibility.Collapsed : Visibility.Visible;
    public static Visibility IfNoNotesIcon(MeetingStatusIcon? icon) => icon is null ? Visibility.Visible : Visibility.Collapsed;
    public static Visibility IfStarted(DateTimeOffset? started) => started is null ? Visibility.Collapsed : Visibility.Visible;

    /// <summary>The playing scribble — shown only while the line is playing.</summary>
    public static Visibility IfPlaying(CallLineState state) => state == CallLineState.Playing ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>A turn's two lines — the Heard line shows only where a heard language
    /// is known; the Translated line only where there is translated text.</summary>
    public static Visibility HeardShown(TranslateLine? turn) =>
        string.IsNullOrEmpty(turn?.HeardLanguage) ? Visibility.Collapsed : Visibility.Visible;
    public static Visibility TranslatedShown(TranslateLine? turn) =>
        string.IsNullOrEmpty(turn?.TranslatedText) ? Visibility.Collapsed : Visibility.Visible;

    /// <summary>The Translated line's language mark, shown only where the language is known.</summary>
    public static Visibility TranslatedLanguageShown(TranslateLine? turn) =>
        string.IsNullOrEmpty(turn?.TranslatedLanguage) ? Visibility.Collapsed : Visibility.Visible;

    /// <summary>An interim heard utterance reads dimmer than a final one.</summary>
    public static double HeardOpacity(TranslateLine? turn) => turn?.IsInterim == true ? 0.75 : 1.0;

    /// <summary>A card that continues a run overlaps the one above it, so the run
    /// reads as one.</summary>
    public static Thickness RunMargin(bool continuesRun) =>
        continuesRun ? new Thickness(0, -10, 0, 0) : new Thickness(0);

    /// <summary>The Stage's keyboard and microphone pills, one glyph per state.</summary>
    public static string KeyboardGlyph(bool composing) => composing ? "\uE92F" : "\uE765";
    public static string MicGlyph(bool muted) => muted ? "\uEC54" : "\uE720";

    /// <summary>The Stage's sound pill: a speaker while the call voices its answers,
    /// the muted speaker once silenced — same double-glyph swap as keyboard/mic.</summary>
    public static string SoundGlyph(bool silenced) => silenced ? "\uE74F" : "\uE767";

    // ----- The stage's ink: theme resources ------------------------------------

    private static Brush Ink(string key) => (Brush)Application.Current.Resources[key];

    // ===== Speaker affordance ===============================================
    //
    // One theme ink for the side pills, kept as a method so pills can diverge again.
    public static Brush? SideInk(bool _) => Ink("ArtworkInkBrush");

    /// <summary>A held stage pill dims.</summary>
    public static double HeldOpacity(bool held) => IslandModeSegments.HeldOpacity(!held);

    /// <summary>Turning off, the mark fades to a translucent white; otherwise it reads
    /// in the artwork's text ink.</summary>
    public static Brush? PillInk(bool turningOff) =>
        turningOff
            ? new SolidColorBrush(global::Windows.UI.Color.FromArgb(191, 255, 255, 255))
            : Ink("ArtworkTextBrush");

    /// <summary>The capture dot: warning outline and no fill while paused, danger red
    /// outline and fill otherwise.</summary>
    public static Brush? CaptureStroke(bool paused) =>
        Ink(paused ? "WarningBrush" : "DangerBrush");

    /// <summary>
    /// A transparent fill rather than null, so the dot keeps a brush.
    /// </summary>
    public static Brush? CaptureFill(bool paused) =>
        paused ? new SolidColorBrush(Colors.Transparent) : Ink("DangerBrush");

    #region The call's tab is one scrolled list

    private void OnTranscriptChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Logs every transcript change with the composer's focus and host visibility.
        UiFailureReport.Note($"call transcript {e.Action.ToString().ToLowerInvariant()} at={e.NewStartingIndex} rows={ViewModel.Transcript.Count} composer_focus={Composer.FocusState} shown={XamlRoot?.IsHostVisible ?? false}");
        // A removal never moves the follow. An Add asks for a snap, while a Replace, Move or Reset
        // only reports an arrival.
        if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
        {
            follow.Arrived(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add);
        }
    }

    private void OnViewModelPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // Once when a call begins — never per tick.
            case nameof(CallViewModel.CallStartedAt): Tick(); break;

            case nameof(CallViewModel.StreamingAgentText)
              or nameof(CallViewModel.InterimUserText)
              or nameof(CallViewModel.ErrorMessage):
                // These patch in place — no collection event to catch them growing a
                // line and pushing the endline away.
                follow.Arrived(false);
                break;

            case nameof(CallViewModel.HasCallCards):
                ReflectCards();
                break;

            case nameof(CallViewModel.TranslateLineMenuShown):
                TranslateLineMenu.Follow(this, ViewModel);
                break;

            case nameof(CallViewModel.IsComposing):
                // Focus the composer once it opens, while the view is shown.
                ReflectComposer();
                UiFailureReport.Note($"call composing={ViewModel.IsComposing} composer_focus={Composer.FocusState}");
                // Focus is moved only while the host is visible. It is queued for a later
                // dispatcher turn rather than set during this property change.
                if (ViewModel.IsComposing && (XamlRoot?.IsHostVisible ?? false))
                {
                    DispatcherQueue.TryEnqueue(() => { Composer.Focus(FocusState.Programmatic); });
                }

                break;

            case nameof(CallViewModel.Notice):
                // Arrival only: a new notice is announced for assistive tech.
                string? notice = ViewModel.Notice;
                // The last notice is remembered. A null notice clears it, so the same text that
                // comes back after a clear is announced again. A repeat of the same text is not.
                if (notice is not null && notice != announcedNotice)
                {
                    Announce(NoticeLine);
                }

                announcedNotice = notice;
                follow.Arrived(false);
                break;

            case nameof(CallViewModel.NotesStatus):
                string? notes = ViewModel.NotesStatus;
                // A status is announced only when it replaces a different non-null status. The
                // first status after null is stored but stays silent. For example, null → "Saving"
                // is silent, "Saving" → "Saved" is announced, and "Saved" → null → "Saving" is
                // silent again.
                if (notes is not null && announcedNotesStatus is not null && notes != announcedNotesStatus)
                {
                    Announce(NotesStatusText);
                }

                announcedNotesStatus = notes;
                break;

            case nameof(CallViewModel.DesktopModeOn):
                // Announce and arrive only when the mode comes ON.
                bool desktopOn = ViewModel.DesktopModeOn;
                // Announces only on an off-to-on change. Repeated on notifications do nothing, and
                // turning the mode off resets the flag so the next on is announced.
                if (desktopOn && !announcedMode)
                {
                    Announce(DesktopTitle);
                    Arrive(DesktopPill, 0, 0.2);
                }

                announcedMode = desktopOn;
                break;

            case nameof(CallViewModel.TranslateModeOn):
                // The same arrival as Desktop's — announce and pill-pop on ON only.
                bool translateOn = ViewModel.TranslateModeOn;
                if (translateOn && !announcedTranslate)
                {
                    Announce(TranslateTitle);
                    Arrive(TranslatePill, 0, 0.2);
                }

                announcedTranslate = translateOn;
                break;

            case nameof(CallViewModel.PinnedEntry):
                if (ViewModel.PinnedEntry is not null)
                {
                    // Every non-null pin replays the arrival, including a change from one pin to
                    // another.
                    Arrive(Pinned, 24, 0.42);
                }

                break;
        }
    }

    /// <summary>The state's own animations, none when the screens are stilled or the
    /// system has animations turned off.</summary>
    internal static bool Animates => !ScreensStill.On && new UISettings().AnimationsEnabled;

    private static void Arrive(FrameworkElement element, double rise, double seconds)
    {
        // Checked on every call, so a change to the system animation setting takes effect on the
        // next arrival.
        if (!Animates)
        {
            return;
        }

        var span = new Duration(TimeSpan.FromSeconds(seconds));
        var story = new Storyboard();
        var fade = new DoubleAnimation
        {
            From = 0,
            To = 1,
            Duration = span,
            EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut },
        };
        Storyboard.SetTarget(fade, element);
        Storyboard.SetTargetProperty(fade, nameof(FrameworkElement.Opacity));
        story.Children.Add(fade);
        // With a zero rise only the fade runs and the element's RenderTransform is left alone. A
        // positive rise replaces whatever RenderTransform the element had.
        if (rise > 0)
        {
            var slide = new TranslateTransform();
            element.RenderTransform = slide;
            var settle = new DoubleAnimation
            {
                From = rise,
                To = 0,
                Duration = span,
                EasingFunction = new BackEase { EasingMode = EasingMode.EaseOut, Amplitude = 0.2 },
            };
            Storyboard.SetTarget(settle, slide);
            Storyboard.SetTargetProperty(settle, nameof(TranslateTransform.Y));
            story.Children.Add(settle);
        }

        story.Begin();
    }

    private void Announce(UIElement element)
    {
        // Raised on the dispatcher so screen readers hear the live region change.
        DispatcherQueue.TryEnqueue(() =>
        {
            // An element with no automation peer is skipped silently.
            FrameworkElementAutomationPeer.FromElement(element)
                ?.RaiseAutomationEvent(AutomationEvents.LiveRegionChanged);
        });
    }

    private void OnCatchUpClick(object sender, RoutedEventArgs e) => follow.Jump(true);

    private void OnDevicesMenu(object sender, RoutedEventArgs e)
    {
        if (ViewModel.Devices is { } picker)
        {
            // The flyout is not awaited; the handler returns at once. Nothing opens while no
            // device picker exists.
            AudioDeviceFlyout.ShowAtAsync(DevicesButton, picker, null);
        }
    }

    /// <summary>
    /// Switching the mic opens the same device menu.
    /// </summary>
    private void OnSwitchMic(object sender, RoutedEventArgs e) => OnDevicesMenu(sender, e);

    /// <summary>Scrolls the transcript up to its start and holds it there.</summary>
    internal void ReadBack()
    {
        // The revised layout's height must be measured before the offset is read.
        TranscriptScroll.UpdateLayout();
        // Order matters. The follow is told of the manual move first, then the view jumps to the
        // top. Arrived passes forceSnap false so the new offset is not pulled back to the newest
        // line.
        follow.Nudged(true);
        TranscriptScroll.ChangeView(null, 0, null, disableAnimation: true);
        follow.Arrived(forceSnap: false);
    }

    private void OnWorkOfflineLink(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        // Each link acts only while the view model still offers that action, so a stale link click
        // does nothing.
        if (ViewModel.OffersWorkOffline)
        {
            // A missing work-offline command is skipped.
            ViewModel.WorkOfflineCommand?.Execute(null);
        }
    }

    private void OnRetryLink(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        if (ViewModel.OffersRetry)
        {
            ViewModel.RetryCommand.Execute(null);
        }
    }

    private void OnModelDownloadLink(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        if (ViewModel.OffersModelDownload)
        {
            ViewModel.ModelDownloadCommand.Execute(null);
        }
    }

    private void OnSpeechServerRestartLink(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        if (ViewModel.OffersSpeechServerRestart)
        {
            ViewModel.SpeechServerRestartCommand.Execute(null);
        }
    }

    private void OnVoiceRuntimeLink(Hyperlink sender, HyperlinkClickEventArgs args)
    {
        if (ViewModel.OffersVoiceRuntime)
        {
            ViewModel.VoiceRuntimeCommand.Execute(null);
        }
    }

    /// <summary>Hosts a card above the transcript and refits the held tiles whenever
    /// its visibility changes.</summary>
    public void HostCard(FrameworkElement card)
    {
        card.Margin = new Thickness(24, 24, 24, 4);
        TopCard.Child = card;
        // Showing or hiding the card later refits both tiles.
        card.RegisterPropertyChangedCallback(VisibilityProperty, (_, _) => FitHeldAbove());
        // Fits once now for the card's current visibility.
        FitHeldAbove();
    }

    /// <summary>The held tiles' stretch — their share of the transcript area's height
    /// (<see cref="HeldAboveRoom"/>), split between the notes and the hosted card.</summary>
    private void FitHeldAbove()
    {
        double area = TranscriptArea.ActualHeight;
        double room = HeldAboveRoom(area, NotesAbove.Margin.Top + NotesAbove.Margin.Bottom);
        bool cardHeld = TopCard.Child is { Visibility: Visibility.Visible };
        // Worked example: with room 300 and the card shown, the notes get at most 150. If the
        // notes then stand 100 tall, the card gets max(150, 300 - 100) = 200. With no card shown,
        // the notes get the whole 300.
        NotesAbove.MaxHeight = cardHeld ? room / 2 : room;
        // The card keeps at least half the room while both stand, and whatever the
        // notes leave otherwise.
        double likeBelow = NotesAbove.Visibility == Visibility.Visible
            ? NotesAbove.ActualHeight : 0;
        // Collapsed notes count as 0, so the card can take the whole room.
        TopCard.MaxHeight = Math.Max(cardHeld ? room / 2 : 0, room - likeBelow);
    }

    // ===== The held tiles' room ===========================================

    /// <summary>The tiles' room for a column of <paramref name="area"/> height
    /// with <paramref name="margins"/> of air beside them: at least the floor or the
    /// share of the area, never more than what remains once the transcript keeps its
    /// own part.</summary>
    private static double HeldAboveRoom(double area, double margins) =>
        Math.Max(0, Math.Min(
            Math.Max(HeldAboveFloor, area * HeldAboveShare),
            area - margins - TranscriptKeeps));

    /// <summary>The orb is in the accessibility tree's content view only while it can
    /// interrupt; otherwise it is raw.</summary>
    public static AccessibilityView OrbAccessibility(bool canInterrupt) =>
        canInterrupt ? AccessibilityView.Content : AccessibilityView.Raw;

    private bool ShowsCards => ViewModel.HasCallCards;

    private void ReflectCards()
    {
        Cards.Visibility = ShowsCards ? Visibility.Visible : Visibility.Collapsed;
        ReflectCardsScroll();
    }

    /// <summary>The card stack's natural height against its maximum, with the fade's
    /// margin counted back in while it scrolls. Grown gains its fade; shrunk sheds it.</summary>
    private void ReflectCardsScroll()
    {
        // While scrolling, the stack carries a CardsEdgeFade top margin, so it is added back.
        // Otherwise turning the scroll on would shrink the measured height and switch it straight
        // off again.
        double natural = CardStack.ActualHeight + (cardsScroll ? CardsEdgeFade : 0);
        // The half-pixel tolerance keeps rounding from flipping the state. A zero height means no
        // layout yet and never turns scrolling on.
        bool want = ShowsCards && CardStack.ActualHeight > 0 && natural > cardsMaxHeight + 0.5;
        // The margin, fade and Attach below run only when the state flips.
        if (want == cardsScroll)
        {
            return;
        }

        cardsScroll = want;
        CardStack.Margin = new Thickness(
            CardStack.Margin.Left, want ? CardsEdgeFade : 0, CardStack.Margin.Right, 0);
        CardsFade.Visibility = want ? Visibility.Visible : Visibility.Collapsed;
        if (want)
        {
            // The fade is attached again each time scrolling turns on.
            CardsFade.Attach(Artwork, (Brush)Application.Current.Resources["FrostedCallPanelBrush"], 0, CallFadeEdges.TopAndBottom);
        }
    }

    /// <summary>Every shown line's text, labelled by speaker — card entries and empty
    /// lines left out.</summary>
    private string TranscriptText()
    {
        // An unnamed speaker is labelled by side. Card entries and empty text are dropped.
        var lines = ViewModel.Transcript
            .Where(entry => !entry.IsCard && entry.Text.Length > 0)
            .Select(entry => (entry.Speaker ?? (entry.IsUser ? "You" : "Assistant")) + ": " + entry.Text);
        // Lines are separated by a blank line. An empty transcript gives an empty string.
        return string.Join(Environment.NewLine + Environment.NewLine, lines);
    }

    // The copy button shows while the pointer is over the panel and there is a transcript.
    private void OnPanelEntered(object sender, PointerRoutedEventArgs e) =>
        CopyTranscriptButton.Visibility = ViewModel.HasTranscript ? Visibility.Visible : Visibility.Collapsed;

    private void OnPanelExited(object sender, PointerRoutedEventArgs e) =>
        CopyTranscriptButton.Visibility = Visibility.Collapsed;

    private void OnRowEntered(object sender, PointerRoutedEventArgs e) => RowCopy(sender, true);

    private void OnRowExited(object sender, PointerRoutedEventArgs e) => RowCopy(sender, false);

    // Each row's own copy button shows while the row is hovered or once it has copied.
    // The hover state rides on the button's Tag so its copied handler can read it.
    internal static void RowCopy(object row, bool hovered)
    {
        var copy = Find<CallCopyButton>((DependencyObject)row);
        if (copy is null)
        {
            return;
        }

        // The hover state sits on Tag, so a copied state that ends while the row is still hovered
        // leaves the button visible.
        void OnCopiedChanged(bool copied) => copy.Opacity = copied || copy.Tag is true ? 1 : 0;

        copy.CopiedChanged -= OnCopiedChanged;
        copy.CopiedChanged += OnCopiedChanged;
        copy.Tag = hovered;
        // The button stays visible after a copy even when the pointer has left the row.
        copy.Opacity = hovered || copy.IsCopied ? 1 : 0;
    }

    private static T? Find<T>(DependencyObject node) where T : DependencyObject
    {
        // Depth-first in child order; the first match wins.
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
        {
            var child = VisualTreeHelper.GetChild(node, i);
            if (child is T found)
            {
                return found;
            }

            if (Find<T>(child) is { } deeper)
            {
                return deeper;
            }
        }

        // Null when the subtree holds no T.
        return default;
    }
    #endregion

    #region The interaction orb's gestures

    // Hover is the one state the parent toggles, sent down as Armed so the
    // visuals stay the child's business.

    private void OnOrbEntered(object sender, PointerRoutedEventArgs e) => Orb.IsArmed = true;

    private void OnOrbExited(object sender, PointerRoutedEventArgs e)
    {
        Orb.IsArmed = false;
        // Leaving the orb also clears a press, so a press dragged off the orb does not stay
        // pressed.
        Orb.IsPressed = false;
    }

    private void OnComposerKeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key == VirtualKey.Escape)
        {
            // Esc closes the composer when the command allows it.
            if (ViewModel.DoneTypingCommand.CanExecute(null))
            {
                ViewModel.DoneTypingCommand.Execute(null);
            }

            // Esc is consumed even when the composer cannot close, so it goes no further up.
            e.Handled = true;
            return;
        }

        // Every key other than Esc and Enter passes through untouched.
        if (e.Key != VirtualKey.Enter)
        {
            return;
        }

        // Enter sends the typed message and jumps to the newest line.
        if (ViewModel.SendCommand.CanExecute(null))
        {
            ViewModel.SendCommand.Execute(null);
            // The jump happens only when a message was actually sent.
            follow.Jump(true);
        }

        // Enter is consumed even when nothing could be sent.
        e.Handled = true;
    }

    #endregion

    #region The Stage — the call's modes cabinet and the switch entries

    /// <summary>
    /// Sending always forces a jump to the newest line.
    /// </summary>
    private void OnSendClick(object sender, RoutedEventArgs e) => follow.Jump(force: true);

    /// <summary>The flyout's spot: the pill that opened it while one is showing, else
    /// the first visible one.</summary>
    private FrameworkElement ModesAnchor() =>
        modesAnchor is { Visibility: Visibility.Visible } anchor
            ? anchor
            : new FrameworkElement[] { TalkPill, DesktopPill, CodingPillStack }
                .FirstOrDefault(pill => pill.Visibility == Visibility.Visible)
            ?? (FrameworkElement)TalkPill;

    // ---- The switch entries ---------------------------------------------------

    /// <summary>The shell delegate: when set, this view's open buttons route through it
    /// instead of the in-view flyouts. Null for the top-level call's own path.</summary>
    public System.Action<IslandSwitchTarget>? IslandSwitch
    {
        get => islandSwitch;
        set
        {
            islandSwitch = value;
            // Without a shell delegate the opener leads to the language picker, and the tip says
            // so. With a delegate the shell decides, so the tip is generic.
            string tip = value is null ? "Change languages" : "Change mode";
            ToolTipService.SetToolTip(TranslateNameOpener, tip);
            AutomationProperties.SetHelpText(TranslateNameOpener, tip);
        }
    }

    private void OnTranslateNameClick(object sender, RoutedEventArgs e)
    {
        // When set, the shell delegate takes the click and the in-view picker is not opened.
        if (islandSwitch is { } switchTo)
        {
            switchTo(IslandSwitchTarget.Languages);
            return;
        }

        OpenLanguages();
    }

    private void OnTranslatePickerClick(object sender, RoutedEventArgs e)
    {
        if (islandSwitch is { } switchTo)
        {
            switchTo(IslandSwitchTarget.Translate);
            return;
        }

        OpenLanguages();
    }

    private void OpenLanguages()
    {
        if (ViewModel.TranslatePicker.OpenCommand.CanExecute(null))
        {
            ViewModel.TranslatePicker.OpenCommand.Execute(null);
        }
    }

    /// <summary>Opens the modes picker, anchored to the pill that was clicked; the
    /// anchor is remembered for the flyout's whole run.</summary>
    private void OnModesClick(object sender, RoutedEventArgs e)
    {
        if (islandSwitch is { } switchTo)
        {
            switchTo(IslandSwitchTarget.Modes);
            return;
        }

        // Walk up the visual tree from the button to the named pill that holds it.
        var node = (FrameworkElement)sender;
        // Climbs to the first Border or StackPanel that has a non-empty Name. If there is none, it
        // stops at the topmost FrameworkElement ancestor.
        while ((VisualTreeHelper.GetParent(node) as FrameworkElement) is { } parent
            && (node is not (Border or StackPanel) || node.Name.Length == 0))
        {
            node = parent;
        }

        // ModesAnchor falls back to the first visible pill if this one is later hidden.
        modesAnchor = node;
        ViewModel.ModesPicker.IsOpen = true;
    }
    #endregion
}
