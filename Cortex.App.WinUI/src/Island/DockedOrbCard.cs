/*
 * Shows a card that rises out of a docked orb and folds back into it. The card holds a call view,
 * a meeting or dictation view with an optional side pane, or a full call, with a row of controls
 * above. Open enters Measuring and measures the content. Once the content has a height, or the
 * call is full, Rise sizes the card through the placement callback and Play runs the toss
 * animation; its completion sets Open and raises Risen. Fold plays the fold leg, and Gone then
 * collapses the card and raises Sunk. The serial in _legs discards completions from superseded
 * legs, and SyncContent and ApplyRow rebuild visibility from the shared content, full and footer
 * state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Numerics;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.Modes.Tour;
using Cortex.App.Theme;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

public sealed partial class DockedOrbCard : UserControl
{
    /// <summary>
    /// Corner radius of the rounded clip that Cut builds on the card's visual.
    /// </summary>
    private static readonly double Radius = 24;

    /// <summary>
    /// One-shot timer started by Open when the content measured empty. Its tick calls Rise, which
    /// does nothing unless the card is still Measuring.
    /// </summary>
    private readonly DispatcherQueueTimer _measureWait;
    /// <summary>
    /// Restarted at the start of each Open and each Play leg. CurrentScale reads it to find how far
    /// the running leg has got, and Rise logs it as the time spent measuring.
    /// </summary>
    private readonly Stopwatch _legClock = new();
    private IslandState _state = IslandState.Idle;
    private Phase _phase = Phase.Folded;
    /// <summary>
    /// Placement callback from Open or Hold that turns a card size into a layout; Size calls it
    /// whenever the card is re-sized.
    /// </summary>
    private Func<IslandSize, DockedOrbLayout>? _place;
    private DockedOrbLayout? _layout;
    /// <summary>
    /// Built from the current layout in Size; it supplies the foot that scaling pivots on and the
    /// translation for each pose.
    /// </summary>
    private DockedOrbCardToss _toss;
    private IslandSize _size;
    /// <summary>
    /// True only for dictation content that is not full; Size may drop it when the layout cannot
    /// enclose the card with it.
    /// </summary>
    private bool _footer;
    private MeetingParticipantsViewModel? _participants;
    private TourClipStage? _clip;
    private bool _holdsMeeting;
    private IslandPanelContent _content;
    private bool _full;
    private bool _reduceMotion;
    /// <summary>
    /// The leg in flight and the progress it started from; CurrentScale uses both to work out where
    /// an interrupted leg stands.
    /// </summary>
    private DockedOrbCardLeg _leg;
    private double _legFrom;
    /// <summary>
    /// Set when content changes during the rise, so the card re-sizes once the rise lands instead
    /// of mid-flight.
    /// </summary>
    private bool _resizeWaits;
    /// <summary>
    /// Serial bumped by Open, Hold and every Play; a leg's completion runs only if the serial has
    /// not moved since that leg began.
    /// </summary>
    private int _legs;
    private CompositionRoundedRectangleGeometry? _corners;
    /// <summary>
    /// The XamlRoot that already has a Changed handler, so reloading onto the same root does not
    /// subscribe a second time.
    /// </summary>
    private XamlRoot? _scaleRoot;

    public DockedOrbTuning Tuning { get; set; } = DockedOrbTuning.Default;

    public event Action<IslandWingButton>? WingPressed;
    public event Action<FrameworkElement>? MoreRequested;
    public event Action? FoldRequested;
    public event Action<bool>? FullChanged;
    public event Action? Risen;
    public event Action? Sunk;

    public IslandCallView CallView => IslandCall;
    public FrameworkElement MoreButton => RowMoreButton;
    public DockedOrbMeetingView MeetingView => IslandMeeting;
    /// <summary>
    /// A change re-runs ApplyRow, because holding a meeting hides the end and fold buttons.
    /// </summary>
    public bool HoldsMeeting
    {
        get => _holdsMeeting;
        set
        {
            if (_holdsMeeting == value) return;
            _holdsMeeting = value;
            ApplyRow();
        }
    }

    public object? CallContent
    {
        get => CallHost.Content;
        set => CallHost.Content = value;
    }

    public MeetingParticipantsViewModel? Participants
    {
        get => _participants;
        set
        {
            _participants = value;
            ParticipantsPane.Model = value;
        }
    }

    /// <summary>
    /// The ReferenceEquals guard keeps the same stage from being subscribed twice; the old stage is
    /// unsubscribed before the new one is hooked.
    /// </summary>
    public Cortex.App.Modes.Tour.TourClipStage? TourClip
    {
        get => _clip;
        set
        {
            if (ReferenceEquals(_clip, value)) return;
            if (_clip is not null) _clip.PropertyChanged -= OnClipChanged;
            _clip = value;
            if (_clip is not null) _clip.PropertyChanged += OnClipChanged;
            ClipPane.Stage = value;
        }
    }

    // The clip changed: re-size the open card to it, or once a rising card has landed.
    private void OnClipChanged(object? sender, PropertyChangedEventArgs e) => DispatcherQueue.TryEnqueue(() =>
    {
        SyncContent();
        if (_phase == Phase.Open) Replace();
        else if (_phase == Phase.Rising) _resizeWaits = true;
    });

    public IslandPanelContent PanelContent => _content;
    /// <summary>
    /// Zero whenever the footer is off, so the pane and meeting heights below can always subtract
    /// it.
    /// </summary>
    public double FooterHeight => _footer ? DockedOrbCardSize.Footer(Tuning) : 0;

    public DockedOrbCard()
    {
        InitializeComponent();
        // The toss drives the card's translation.
        DockedOrbCardAnimations.AllowTranslation(Card);
        // Both views get the same 440 width that Measured measures them at.
        foreach (FrameworkElement panel in new FrameworkElement[] { IslandCall, IslandMeeting })
            panel.Width = 440;
        IslandCall.MaxHeight = 216;
        BackToIsland.Content = "Back to the island";
        AutomationProperties.SetName(BackToIsland, "Back to the island");
        RowFoldButton.Content = "\uE70D";
        Label(RowFoldButton, "Fold the assistant away");
        Label(RowMoreButton, "More");
        IslandCall.SizeChanged += (_, _) => FollowContent();
        IslandMeeting.SizeChanged += (_, _) => FollowContent();
        ParticipantsPane.HideRequested += () => HideTiles(true);

        _measureWait = DispatcherQueue.CreateTimer();
        _measureWait.IsRepeating = false;
        _measureWait.Interval = DockedOrbCardToss.MeasureWait;
        _measureWait.Tick += (_, _) => Rise();
        // Material is re-laid on every load, but the root's Changed handler is added only once per
        // root.
        Loaded += (_, _) =>
        {
            LayMaterial();
            if (_scaleRoot == XamlRoot) return;
            _scaleRoot = XamlRoot;
            XamlRoot.Changed += (_, _) => LayMaterial();
        };
        // Stopping the timer keeps a pending measure wait from rising the card after it leaves the
        // tree.
        Unloaded += (_, _) => _measureWait.Stop();
        ApplyRow();
    }

    public bool IsFull => _full;
    public bool IsFullCall => _full && _content == IslandPanelContent.Call;
    public bool IsOpen => _phase is Phase.Measuring or Phase.Rising or Phase.Open;
    public DockedOrbLayout? Layout => _layout;
    public IslandSize CardSize => _size;
    public double BoundsHeight { get; set; }
    public double BoundsWidth { get; set; }

    public void SetState(IslandState state)
    {
        _state = state;
        ApplyRow();
    }

    /// <summary>
    /// Help content is shown as a call. Full is kept only when the resulting content is a call,
    /// because CanBeFull reads the already-updated _content. An open card is re-sized to the new
    /// content straight away.
    /// </summary>
    public void Show(IslandPanelContent content, bool full = false)
    {
        _content = content == IslandPanelContent.Help ? IslandPanelContent.Call : content;
        _full = full && CanBeFull;
        _footer = _content == IslandPanelContent.Dictation && !_full;
        SyncContent();
        ApplyRow();
        if (_phase == Phase.Open) Replace();
    }

    /// <summary>
    /// Repeats of the current value, and requests for full on non-call content, are ignored.
    /// Entering full on an open card re-sizes it and fades the full call in from 0 to 1 over the
    /// content fade. FullChanged fires even when the card is not open.
    /// </summary>
    public void SetFull(bool on)
    {
        if (_full == on || (on && !CanBeFull)) return;
        _full = on;
        SyncContent();
        ApplyRow();
        if (_phase == Phase.Open)
        {
            Replace();
            if (on)
            {
                var visual = DockedOrbCardAnimations.VisualOf(FullCall);
                visual.Opacity = 0f;
                visual.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
                    visual.Compositor, 1f, IslandTimings.ContentFade.TotalSeconds));
            }
        }
        FullChanged?.Invoke(on);
    }

    private bool CanBeFull => _content == IslandPanelContent.Call;

    /// <summary>
    /// The placement and motion setting are stored even when the card is already rising or open, so
    /// later re-sizes use the latest callback. A card caught sinking resumes its rise from the
    /// fold's current scale; only a fresh rise is posed at the start of the rise leg. The card
    /// rises at once if the content has a height or the call is full; otherwise it waits for the
    /// timer or for FollowContent.
    /// </summary>
    public void Open(Func<IslandSize, DockedOrbLayout> place, bool reduceMotion)
    {
        _place = place;
        _reduceMotion = reduceMotion;
        if (_phase is Phase.Rising or Phase.Open) return;
        double from = _phase == Phase.Sinking ? DockedOrbCardToss.Resume(DockedOrbCardLeg.Rise, CurrentScale()) : 0;
        _legs++;
        _phase = Phase.Measuring;
        _legFrom = from;
        _legClock.Restart();
        SyncContent();
        Visibility = Visibility.Visible;
        Words.IsHitTestVisible = false;
        if (from == 0) Pose(DockedOrbCardToss.Pose(DockedOrbCardLeg.Rise, 0), reduceMotion);
        if (Measured() > 0 || _full) Rise();
        else _measureWait.Start();
    }

    /// <summary>
    /// A card still Measuring has shown nothing animated yet, so it goes straight to Gone. A card
    /// caught rising folds from the scale the rise has reached; an open card folds from the start
    /// of the leg.
    /// </summary>
    public void Fold(bool reduceMotion)
    {
        if (!IsOpen) return;
        _measureWait.Stop();
        _reduceMotion = reduceMotion;
        if (_phase == Phase.Measuring) { Gone(); return; }
        Words.IsHitTestVisible = false;
        double from = _phase == Phase.Rising ? DockedOrbCardToss.Resume(DockedOrbCardLeg.Fold, CurrentScale()) : 0;
        Play(DockedOrbCardLeg.Fold, from, Gone);
    }

    /// <summary>
    /// Present the card at a known size and place it already risen, with no toss play.
    /// </summary>
    public void Hold(Func<IslandSize, DockedOrbLayout> place, DockedOrbCardLeg leg, double progress)
    {
        _place = place;
        _measureWait.Stop();
        _legs++;
        _phase = Phase.Open;
        SyncContent();
        Visibility = Visibility.Visible;
        Size();
        Words.IsHitTestVisible = true;
        Pose(DockedOrbCardToss.Pose(leg, progress), reduceMotion: false);
    }

    /// <summary>
    /// Tiles need dictation content that is not full, a participants model, and bounds wide enough
    /// for the participants pane.
    /// </summary>
    private bool WantsTiles => _content == IslandPanelContent.Dictation
        && !_full
        && _participants is not null
        && DockedOrbCardSize.FitsParticipants(BoundsWidth, Tuning);

    // A viewer who opens the clip takes the left panel off; closing the clip puts it back.
    private bool ShowsTiles => WantsTiles && _participants is { Hidden: false } && ClipShown == 0;
    /// <summary>
    /// Width the clip pane takes, or 0 when the clip is not showing, the content is not dictation,
    /// or the card is full.
    /// </summary>
    private double ClipShown => _content == IslandPanelContent.Dictation && !_full && _clip is { IsShowing: true }
        ? DockedOrbCardSize.ClipFits(BoundsWidth, Tuning) : 0;

    // The one panel's width while either panel is up, 0 when neither is.
    private double PaneWidth => ClipShown is { } clip and > 0 ? clip
        : ShowsTiles ? 400 : 0;

    /// <summary>
    /// Shows or hides the participants pane through the model, then refreshes the row's tiles
    /// button and re-sizes an open card.
    /// </summary>
    private void HideTiles(bool hide)
    {
        if (_participants is null) return;
        _participants.Hidden = hide;
        ApplyRow();
        if (_phase == Phase.Open) Replace();
    }

    // While a panel sits beside it, the meeting's body is held to the card's inner height.
    private void FitMeetingToTiles(bool on)
    {
        // Inner height is the card height less 32 and the footer, floored at 0. NaN clears the
        // fixed height so the meeting sizes itself.
        IslandMeeting.Height = on
            ? Math.Max(0, _size.Height - 32 - FooterHeight) : double.NaN;
        if (IslandMeeting.Content is FrameworkElement view)
            view.VerticalAlignment = on ? VerticalAlignment.Stretch : VerticalAlignment.Top;
    }

    /// <summary>
    /// The meeting's height is capped for the current bounds, footer and clip pane before the card
    /// size is derived from the measured content.
    /// </summary>
    public IslandSize MeasureCard()
    {
        IslandMeeting.MaxHeight = DockedOrbCardSize.MeetingBody(
            BoundsHeight, Tuning, _footer, pane: ClipShown);
        return DockedOrbCardSize.For(_content, _full, Measured(), BoundsHeight, Tuning,
            _footer, ShowsTiles, pane: ClipShown);
    }

    /// <summary>
    /// Returns 0 for a full call, whose size does not depend on content. Otherwise it measures the
    /// active view at 440 wide with unbounded height.
    /// </summary>
    private double Measured()
    {
        if (_full) return 0;
        UIElement view = _content == IslandPanelContent.Dictation ? IslandMeeting : IslandCall;
        // The fixed height is cleared so the meeting reports its natural height. SyncContent, or
        // FollowContent when the size holds, sets it again afterwards.
        FitMeetingToTiles(false);
        var saved = view.Visibility;
        // A collapsed element measures as zero, so the view is made visible just for this measure
        // and then restored.
        view.Visibility = Visibility.Visible;
        view.Measure(new global::Windows.Foundation.Size(440, double.PositiveInfinity));
        double height = view.DesiredSize.Height;
        view.Visibility = saved;
        return height;
    }

    /// <summary>
    /// The Measuring guard makes a second trigger harmless, whether it comes from the timer or from
    /// FollowContent.
    /// </summary>
    private void Rise()
    {
        _measureWait.Stop();
        if (_phase != Phase.Measuring) return;
        long measured = _legClock.ElapsedMilliseconds;
        Size();
        // measured is the time from Open until the card began to rise.
        AppLog.Write(string.Create(CultureInfo.InvariantCulture, $@"[island] docked orb card rises size={_size.Width:0}x{_size.Height:0} faces={_layout?.Faces.ToString().ToLowerInvariant() ?? "none"} measured={measured}ms reduce={(_reduceMotion ? "true" : "false")}"));
        Play(DockedOrbCardLeg.Rise, _legFrom, () =>
        {
            _phase = Phase.Open;
            Words.IsHitTestVisible = true;
            Risen?.Invoke();
            // A resize requested during the rise is applied only now that the card is open.
            if (_resizeWaits) FollowContent();
        });
        _phase = Phase.Rising;
    }

    /// <summary>
    /// The footer is reset from the content each time, so a footer dropped on an earlier size is
    /// tried again.
    /// </summary>
    private void Size()
    {
        _footer = _content == IslandPanelContent.Dictation && !_full;
        _size = MeasureCard();
        if (_place is not null)
        {
            _layout = _place(_size);
            // A footer that keeps the layout from enclosing the card is dropped, and the card
            // is measured and placed again without it.
            if (_footer && !_layout.Value.Encloses)
            {
                _footer = false;
                _size = MeasureCard();
                _layout = _place(_size);
            }
            _toss = DockedOrbCardToss.For(_layout.Value);
        }
        // The control takes the measured size, and the panes and rounded clip are updated to match
        // it.
        Width = _size.Width;
        Height = _size.Height;
        SyncContent();
        Cut();
    }

    /// <summary>
    /// Re-sizes the card and snaps it to the rest pose with no toss, clearing any pending resize.
    /// </summary>
    private void Replace()
    {
        _resizeWaits = false;
        Size();
        Pose(DockedOrbTossPose.Rest, _reduceMotion);
    }

    private void FollowContent()
    {
        // A full call's size does not depend on content, so its size changes are ignored.
        if (_full) return;
        switch (_phase)
        {
            case Phase.Measuring:
                // A card that measured empty rises once its content has a height.
                if (Measured() > 0) Rise();
                break;
            case Phase.Rising:
                // The resize waits until the rise has landed.
                _resizeWaits = true;
                break;
            case Phase.Open:
                // Content that grows or shrinks under the open card re-sizes it.
                IslandSize measured = MeasureCard();
                // A change under half a pixel in both dimensions keeps the size, so 200.3 against
                // 200 only refits the meeting.
                if (Math.Abs(measured.Height - _size.Height) >= 0.5
                    || Math.Abs(measured.Width - _size.Width) >= 0.5)
                    Replace();
                else
                    FitMeetingToTiles(PaneWidth > 0);
                break;
        }
    }

    /// <summary>
    /// Runs one leg on the card's visual, and calls done only if no later leg or Hold has started
    /// since.
    /// </summary>
    private void Play(DockedOrbCardLeg leg, double from, Action done)
    {
        var card = DockedOrbCardAnimations.VisualOf(Card);
        var words = DockedOrbCardAnimations.VisualOf(Words);
        var compositor = card.Compositor;
        int serial = ++_legs;
        _phase = leg == DockedOrbCardLeg.Rise ? Phase.Rising : Phase.Sinking;
        _leg = leg;
        _legFrom = from;
        _legClock.Restart();
        // The card scales about the toss's foot.
        card.CenterPoint = new Vector3((float)_toss.Foot.X, (float)_toss.Foot.Y, 0);
        DockedOrbCardAnimations.Batch(compositor, () =>
        {
            // With reduced motion, the card sits at full scale with no offset and only fades to 1
            // or 0 over 0.2 seconds.
            if (_reduceMotion)
            {
                card.Scale = Vector3.One;
                card.Properties.InsertVector3("Translation", Vector3.Zero);
                words.Opacity = 1f;
                float arrive = leg == DockedOrbCardLeg.Rise ? 1f : 0f;
                card.StartAnimation("Opacity", DockedOrbCardAnimations.Scalar(
                    compositor, arrive, 0.2,
                    DockedOrbCardAnimations.EaseOut(compositor)));
                return;
            }
            // Scale, translation, card opacity and content opacity are all sampled from the same
            // frames over the time left from from to the end of the leg.
            var frames = DockedOrbCardToss.Frames(leg, from);
            double span = DockedOrbCardToss.Remaining(leg, from);
            card.StartAnimation("Scale", DockedOrbCardAnimations.Sampled(compositor,
                frames.Select(f => (f.Time, new Vector3(
                    (float)f.Pose.Scale, (float)f.Pose.Scale, 1f))).ToList(), span));
            card.StartAnimation("Translation", DockedOrbCardAnimations.Sampled(compositor,
                frames.Select(f => (f.Time, Offset(f.Pose))).ToList(), span));
            card.StartAnimation("Opacity", DockedOrbCardAnimations.Sampled(compositor,
                frames.Select(f => (f.Time, (double)f.Pose.Opacity)).ToList(), span));
            words.StartAnimation("Opacity", DockedOrbCardAnimations.Sampled(compositor,
                frames.Select(f => (f.Time, (double)f.Pose.Content)).ToList(), span));
        }, () =>
        {
            if (serial != _legs) return;
            done();
        });
    }

    /// <summary>
    /// Stops every running card and content animation, then sets the pose directly. With reduced
    /// motion it sets only the card opacity and leaves the content fully visible.
    /// </summary>
    private void Pose(DockedOrbTossPose pose, bool reduceMotion)
    {
        var card = DockedOrbCardAnimations.VisualOf(Card);
        var words = DockedOrbCardAnimations.VisualOf(Words);
        foreach (string name in new[] { "Scale", "Translation", "Opacity" })
            card.StopAnimation(name);
        words.StopAnimation("Opacity");
        card.CenterPoint = new Vector3((float)_toss.Foot.X, (float)_toss.Foot.Y, 0);
        if (reduceMotion)
        {
            card.Scale = Vector3.One;
            card.Properties.InsertVector3("Translation", Vector3.Zero);
            card.Opacity = (float)pose.Opacity;
            words.Opacity = 1f;
            return;
        }
        card.Scale = new Vector3((float)pose.Scale, (float)pose.Scale, 1f);
        card.Properties.InsertVector3("Translation", Offset(pose));
        card.Opacity = (float)pose.Opacity;
        words.Opacity = (float)pose.Content;
    }

    /// <summary>
    /// Converts the toss's offset for a pose into a composition translation.
    /// </summary>
    private Vector3 Offset(DockedOrbTossPose pose)
    {
        IslandVector d = _toss.Offset(pose);
        return new Vector3((float)d.Dx, (float)d.Dy, 0);
    }

    /// <summary>
    /// While a leg is in flight, the progress reached is from plus the elapsed share of the rest.
    /// For example, from 0.4 with half the span gone gives 0.4 + 0.6 × 0.5 = 0.7. A span of 0 or
    /// less counts as finished.
    /// </summary>
    private double CurrentScale()
    {
        switch (_phase)
        {
            case Phase.Rising:
            case Phase.Sinking:
                // Where the in-flight leg is standing, so the leg that interrupted it resumes at
                // that scale rather than restarting from the far pole.
                double span = DockedOrbCardToss.Remaining(_leg, _legFrom);
                double elapsed = span <= 0 ? 1 : Math.Min(1, _legClock.Elapsed.TotalSeconds / span);
                return DockedOrbCardToss.Pose(_leg, _legFrom + (1 - _legFrom) * elapsed).Scale;
            case Phase.Open: return 1;
            // A folded or measuring card reports the scale of the rise leg's first pose.
            default: return DockedOrbCardToss.Pose(DockedOrbCardLeg.Rise, 0).Scale;
        }
    }

    /// <summary>
    /// Collapses the card and clears full, footer and any pending resize. FullChanged(false) is
    /// raised only if the card was full, and Sunk is raised after it.
    /// </summary>
    private void Gone()
    {
        _phase = Phase.Folded;
        Visibility = Visibility.Collapsed;
        _resizeWaits = false;
        bool wasFull = _full;
        _full = false;
        _footer = false;
        IslandCall.Reset();
        IslandMeeting.Reset();
        SyncContent();
        ApplyRow();
        if (wasFull) FullChanged?.Invoke(false);
        Sunk?.Invoke();
    }

    private void Cut()
    {
        var card = DockedOrbCardAnimations.VisualOf(Card);
        // The geometry and clip are created once; later calls only resize the geometry.
        if (_corners is null)
        {
            _corners = card.Compositor.CreateRoundedRectangleGeometry();
            _corners.CornerRadius = new Vector2((float)Radius);
            card.Clip = card.Compositor.CreateGeometricClip(_corners);
        }
        _corners.Size = new Vector2((float)_size.Width, (float)_size.Height);
    }

    /// <summary>
    /// Every phase except Folded counts as open, so the content stays visible while measuring and
    /// sinking.
    /// </summary>
    private void SyncContent()
    {
        bool open = _phase != Phase.Folded;
        IslandCall.Visibility = Shown(open && !_full && _content == IslandPanelContent.Call);
        IslandMeeting.Visibility = Shown(open && !_full && _content == IslandPanelContent.Dictation);
        FullCall.Visibility = Shown(open && IsFullCall);
        Body.Visibility = Shown(!_full);
        Footer.Visibility = Shown(open && _footer);
        Footer.Height = FooterHeight;

        bool showsTiles = ShowsTiles && open;
        ParticipantsPane.Visibility = Shown(showsTiles);
        ParticipantsPane.Width = 400;
        // Both side panes share the meeting's inner height; the clip pane's width is 0 whenever it
        // is hidden.
        ParticipantsPane.Height = Math.Max(0, _size.Height - 32 - FooterHeight);
        double clip = ClipShown;
        ClipPane.Visibility = Shown(open && clip > 0);
        ClipPane.Width = clip;
        ClipPane.Height = ParticipantsPane.Height;
        // One panel beside the meeting, never both: the answer takes the room the tiles left.
        double paneWidth = PaneWidth;
        Canvas.SetLeft(IslandMeeting, paneWidth);
        FitMeetingToTiles(paneWidth > 0);
        ParticipantsPane.SetActive(showsTiles);
        Surface.Wide = paneWidth > 0;
    }

    private static Visibility Shown(bool shown) => shown ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// The row's layout comes from DockedOrbCardRow for the current state, content and full flag;
    /// this method only applies it to the buttons.
    /// </summary>
    private void ApplyRow()
    {
        var row = DockedOrbCardRow.For(_state, _content, _full);
        Row.Visibility = row.Shown ? Visibility.Visible : Visibility.Collapsed;

        Control(RowMicButton, Cortex.App.Call.CallView.MicGlyph(row.MicOff), row.MicOff, row.MicLabel);
        RowMicButton.Visibility = row.ShowsMic ? Visibility.Visible : Visibility.Collapsed;
        Control(RowVoiceButton, Cortex.App.Call.CallView.SoundGlyph(row.VoiceOff), row.VoiceWarns, row.VoiceLabel);
        RowVoiceButton.Opacity = Cortex.App.Call.CallView.HeldOpacity(row.VoiceHeld);
        RowVoiceButton.Visibility = row.ShowsVoice ? Visibility.Visible : Visibility.Collapsed;
        RowTilesButton.Visibility = Shown(WantsTiles && _participants is { Hidden: true });
        Label(RowTilesButton, "Show participants");

        // While the card holds a meeting, it offers neither ending nor folding.
        bool empty = _holdsMeeting && _content == IslandPanelContent.Dictation;
        RowEndButton.Visibility = row.Session && !empty ? Visibility.Visible : Visibility.Collapsed;
        RowFoldButton.Visibility = Shown(!empty);
        RowExpandButton.Visibility = row.Expands ? Visibility.Visible : Visibility.Collapsed;
        Label(RowExpandButton, row.ExpandLabel);
        Label(RowEndButton, row.EndLabel);
        // The stop style carries no glyph, while the end style shows its own glyph.
        RowEndButton.Style = (Style)Resources[row.EndStopsRecording ? "CardStop" : "CardEnd"];
        RowEndButton.Content = row.EndStopsRecording ? null : "\uE778";
    }

    /// <summary>
    /// Sets a row button's glyph, picks the off style when off is true, and gives it an accessible
    /// name and tooltip.
    /// </summary>
    private void Control(Button button, string glyph, bool off, string label)
    {
        button.Content = glyph;
        button.Style = (Style)Resources[off ? "CardControlOff" : "CardControl"];
        Label(button, label);
    }

    private static void Label(Button button, string label)
    {
        AutomationProperties.SetName(button, label);
        ToolTipService.SetToolTip(button, label);
    }

    /// <summary>
    /// Lays the surface for the current theme and rasterization scale, using a scale of 1 when the
    /// control has no root yet.
    /// </summary>
    private void LayMaterial()
    {
        var look = new IslandSurface.Look(
            IslandMaterial.For(AppearanceManager.IsDark),
            ((SolidColorBrush)Resources["IslandInkBrush"]).Color,
            ((SolidColorBrush)Resources["IslandPaperBrush"]).Color);
        Surface.Lay(XamlRoot?.RasterizationScale ?? 1, look);
    }

    private void OnRowClick(object sender, RoutedEventArgs e)
    {
        if (sender == RowMicButton) { WingPressed?.Invoke(IslandWingButton.Mic); return; }
        if (sender == RowVoiceButton) { WingPressed?.Invoke(IslandWingButton.Voice); return; }
        if (sender == RowEndButton) { WingPressed?.Invoke(IslandWingButton.End); return; }
        if (sender == RowMoreButton) { MoreRequested?.Invoke(RowMoreButton); return; }
        if (sender == RowFoldButton) { FoldRequested?.Invoke(); return; }
        if (sender == RowTilesButton) { HideTiles(false); return; }
        // A sender that matches none of the buttons above opens the full call, and only when the
        // content is a call.
        if (_content == IslandPanelContent.Call) SetFull(true);
    }

    private void OnBackToIsland(object sender, RoutedEventArgs e)
    {
        // Leaves full, then returns focus to the start of the call view.
        SetFull(false);
        IslandCall.FocusStart();
    }

    /// <summary>
    /// Measuring means the card is visible but waiting for its content to have a height; Sinking is
    /// the fold leg in flight.
    /// </summary>
    private enum Phase
    {
        Folded,
        Measuring,
        Rising,
        Open,
        Sinking,
    }
}
