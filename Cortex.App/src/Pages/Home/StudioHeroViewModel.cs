using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cortex.App.Modes;
using Cortex.App.Pages.Recent;
using Cortex.App.Shared;
using Cortex.Core.Features.Briefing;

namespace Cortex.App.Pages.Home;

/// <summary>A mode's name and the key that starts it, as shown and as spoken.</summary>
public sealed record StudioHeroKey(string Title, string Keycap, string SpokenKeycap);

/// <summary>
/// One dot per slide in the deck. Spoken includes the deck's count, so the dots are rebuilt
/// whenever the deck changes.
/// </summary>
public sealed class StudioHeroDot : ObservableObject
{
    private bool _isShown;
    private bool _hasNews;

    public StudioHeroDot(StudioHeroSlide slide, string name, string spoken)
    {
        Slide = slide;
        Name = name;
        Spoken = spoken;
    }

    public StudioHeroSlide Slide { get; }
    public string Name { get; }

    /// <summary>What a screen reader leads with: "your day, 2 of 3".</summary>
    public string Spoken { get; }

    public bool IsShown
    {
        get => _isShown;
        internal set => Set(ref _isShown, value);
    }

    /// <summary>Whether there is something on the Day worth turning to, while another slide is up: a
    /// briefing that has arrived, or a message that wants an answer.</summary>
    public bool HasNews
    {
        get => _hasNews;
        // Status is derived from HasNews, so it is raised only when HasNews actually changed.
        internal set { if (Set(ref _hasNews, value)) Raise(nameof(Status)); }
    }

    /// <summary>What a screen reader hears when there is something new worth turning to. Empty
    /// otherwise.</summary>
    public string Status => _hasNews ? StudioHeroText.SomethingNew : "";
}
/// <summary>The size and gaps the Studio card is built out of, spoken once.</summary>
public static class StudioHeroMetrics
{
    /// <summary>What is always shown, given no more room by the window, so a page at the window's
    /// floor still gets one.</summary>
    public const double MinimumHeight = 300;
    /// <summary>
    /// FitsBeside counts the inset on both sides. Beside the 300 keys panel the card needs 72 + 280
    /// + 32 + 300 = 684 wide. Beside the 420 Day panels it needs 804.
    /// </summary>
    public const double Inset = 36;
    public const double ColumnGap = 32;

    /// <summary>How wide the words want to be when a panel sits beside them. Below it the two stack
    /// and the words sit top-left.</summary>
    public const double WordsIdealWidth = 280;

    public const double WordsMaxWidth = 460;

    /// <summary>The width of the three keys panel.</summary>
    public const double KeysPanelWidth = 300;

    /// <summary>Wide enough for the Day's panels.</summary>
    public const double DayPanelsWidth = 420;

    /// <summary>The orb's size on the Tour slide.</summary>
    public const double TourOrbDiameter = 200;

    /// <summary>Whether the card, inside its insets, can seat the words at their ideal width beside the
    /// panel that goes with the slide being shown.</summary>
    public static bool FitsBeside(double heroWidth, double besideWidth)
        => heroWidth - 2 * Inset >= WordsIdealWidth + ColumnGap + besideWidth;
}
/// <summary>
/// Holds the deck of slides, the chosen slide, the dots and the words' side, and rebuilds them when
/// Home, Today or NeedsYou report a change.
/// </summary>
public sealed class StudioHeroViewModel : ObservableObject
{
    /// <summary>Every slide, in page order. Which of them are shown is decided by <see cref="SlidesFor"/>.</summary>
    public static readonly IReadOnlyList<StudioHeroSlide> AllSlides =
        new[] { StudioHeroSlide.Demo, StudioHeroSlide.Island, StudioHeroSlide.Day, StudioHeroSlide.Tour };

    private static readonly IReadOnlyList<CortexMode> KeyModes = new[] { CortexMode.Talk, CortexMode.Dictate, CortexMode.Desktop };
    /// <summary>
    /// Events from all three sources are filtered by name alone, so any of these names on any of
    /// them rebuilds the Day.
    /// </summary>
    private static readonly HashSet<string> DayProperties = new() { nameof(HomeViewModel.HeroSlot), nameof(HomeViewModel.LatestBriefing), nameof(TodayCardViewModel.Briefing), "HasRows" };

    /// <summary>
    /// Starts with the Island only, matching the single dot the constructor adds. Dots and _slides
    /// must agree until ReflectDay rebuilds both.
    /// </summary>
    private IReadOnlyList<StudioHeroSlide> _slides = new[] { StudioHeroSlide.Island };
    /// <summary>
    /// _chosen may name a slide that is not in the deck. Current then falls back to the first
    /// slide, and the choice takes effect again if that slide returns.
    /// </summary>
    private StudioHeroSlide _chosen = AllSlides[0];
    private IReadOnlyList<StudioHeroKey> _keys = Array.Empty<StudioHeroKey>();
    private string _dateLine = "";
    private string _briefingLabel = "";
    private string _briefingLine = "";
    private bool _dayWantsALook;

    public StudioHeroViewModel(HomeViewModel home, Func<ModesEnvironment> modes, TimeProvider? clock = null, TimeZoneInfo? zone = null)
    {
        _home = home;
        _modes = modes;
        _clock = clock ?? TimeProvider.System;
        // With no zone given, the clock's own zone is used, so a test clock brings its own local
        // time.
        _zone = zone ?? _clock.LocalTimeZone;
        PreviousCommand = new RelayCommand(() => Step(-1));
        NextCommand = new RelayCommand(() => Step(1));
        // Enabled only while a starter is set. The StartTour setter re-raises CanExecuteChanged.
        StartTourCommand = new RelayCommand(() => _startTour?.Invoke(), () => _startTour is not null);
        StartDemoCommand = new RelayCommand(() => _startDemo?.Invoke(), () => _startDemo is not null);
        home.PropertyChanged += OnDayChanged;
        home.Today.PropertyChanged += OnDayChanged;
        home.Today.NeedsYou.PropertyChanged += OnDayChanged;
        // Must come before Refresh. If SlidesFor still yields only the Island, ReflectDay does not
        // rebuild the dots, and this is the only dot.
        Dots.Add(Dot(StudioHeroSlide.Island));
        Refresh();
    }

    /// <summary>The Home page the Day slide shows.</summary>
    public HomeViewModel Home => _home;
    public TodayCardViewModel Today => _home.Today;

    public IReadOnlyList<StudioHeroSlide> Slides => _slides;
    public bool ShowsDemo => _slides.Contains(StudioHeroSlide.Demo);
    public bool ShowsDay => _slides.Contains(StudioHeroSlide.Day);
    public bool ShowsTour => _slides.Contains(StudioHeroSlide.Tour);
    public bool ShowsDots => _slides.Count > 1;

    /// <summary>
    /// _slides is never empty because SlidesFor always keeps the Island, so _slides[0] is always
    /// available.
    /// </summary>
    public StudioHeroSlide Current => Index(_chosen) >= 0 ? _chosen : _slides[0];
    public int CurrentIndex => Index(Current);
    public string CurrentName => Name(Current);
    public bool HasPrevious => CurrentIndex > 0;
    public bool HasNext => CurrentIndex < _slides.Count - 1;

    public ObservableCollection<StudioHeroDot> Dots { get; } = new();

    /// <summary>The keys to hold for the modes that are offered and need no setup.</summary>
    public IReadOnlyList<StudioHeroKey> Keys
    {
        get => _keys;
        private set
        {
            // Records compare by value, so a refresh that yields the same keys raises nothing.
            if (value.SequenceEqual(_keys)) return;
            _keys = value;
            Raise(nameof(Keys));
            Raise(nameof(HasKeys));
        }
    }

    public bool HasKeys => _keys.Count > 0;

    /// <summary>The date for the words' side, refreshed by <see cref="Tick"/>.</summary>
    public string DateLine
    {
        get => _dateLine;
        private set => Set(ref _dateLine, value);
    }

    public string BriefingLabel
    {
        get => _briefingLabel;
        private set => Set(ref _briefingLabel, value);
    }

    public string BriefingLine
    {
        get => _briefingLine;
        private set => Set(ref _briefingLine, value);
    }

    /// <summary>Whether the Day has something worth turning to: a new briefing, or a message that wants
    /// an answer.</summary>
    public bool DayWantsALook
    {
        get => _dayWantsALook;
        private set => Set(ref _dayWantsALook, value);
    }

    /// <summary>Turn the deck a slide back or forward.</summary>
    public RelayCommand PreviousCommand { get; }
    public RelayCommand NextCommand { get; }
    public RelayCommand StartTourCommand { get; }
    public RelayCommand StartDemoCommand { get; }

    /// <summary>The feature flag the tour is gated on.</summary>
    public const string TourFlag = "studio_tour";

    private Action? _startTour;

    /// <summary>Whether the Tour slide is offered to a user now.</summary>
    private bool _offersTour;

    /// <summary>Offers the tour while its flag is on, and reads the flag again on the UI thread when it
    /// changes.</summary>
    public void OfferTourBy(Cortex.Core.Flags.FeatureFlagStore flags, Action<Action> ui)
    {
        OffersTour = flags.IsEnabled(TourFlag);
        // The flag is read inside the ui callback, so it takes the value current when the callback
        // runs, not when Changed fired.
        flags.Changed += () => ui(() => OffersTour = flags.IsEnabled(TourFlag));
    }

    /// <summary>What starts the tour.</summary>
    public Action? StartTour { get => _startTour; set { _startTour = value; StartTourCommand.RaiseCanExecuteChanged(); } }
    /// <summary>
    /// Only a real change rebuilds the deck.
    /// </summary>
    public bool OffersTour { get => _offersTour; set { if (_offersTour != value) { _offersTour = value; ReflectDay(); } } }

    private Action? _startDemo;

    /// <summary>What plays the demo; the Demo slide is offered only while it is set.</summary>
    public Action? StartDemo { get => _startDemo; set { _startDemo = value; StartDemoCommand.RaiseCanExecuteChanged(); ReflectDay(); } }

    /// <summary>A dotted mark, pressed: turn to it.</summary>
    public void Show(StudioHeroSlide slide)
    {
        // Choosing a slide not in the deck changes _chosen but not Current. In that case nothing
        // is raised and the dots stay as they are.
        if (slide == _chosen) return;
        var was = Current;
        _chosen = slide;
        if (Current == was) return;
        // Every member derived from Current is raised, because they move together.
        Raise(nameof(Current)); Raise(nameof(CurrentIndex)); Raise(nameof(CurrentName)); Raise(nameof(HasPrevious)); Raise(nameof(HasNext));
        ReflectDots();
    }

    /// <summary>Re-reads the modes, the clock and the day.</summary>
    public void Refresh()
    {
        Keys = KeysFor(_modes());
        Tick();
        ReflectDay();
    }

    /// <summary>One tick of the minute clock: only this line turns over, so a screen reader is not
    /// asked to speak the whole words' side once a minute.</summary>
    public void Tick() => DateLine = TodayRows.DateLine(TimeZoneInfo.ConvertTime(_clock.GetUtcNow(), _zone).DateTime);

    public static string Name(StudioHeroSlide slide) => slide switch
    {
        StudioHeroSlide.Day => StudioHeroText.DaySlide,
        StudioHeroSlide.Tour => StudioHeroText.TourSlide,
        StudioHeroSlide.Demo => "Demo mode",
        _ => StudioHeroText.IslandSlide
    };

    /// <summary>The deck for a day, in page order: the Island always, the Day when Home has one, Demo
    /// while a demo can be played, and the Tour when it is offered and there is a Day.</summary>
    public static IReadOnlyList<StudioHeroSlide> SlidesFor(HomeHeroSlot slot, bool hasDemo, bool hasTour)
        => AllSlides.Where(slide => slide switch
        {
            StudioHeroSlide.Demo => hasDemo,
            StudioHeroSlide.Island => true,
            // The tour shows only alongside a Day.
            StudioHeroSlide.Tour => hasTour && slot != HomeHeroSlot.None,
            _ => slot != HomeHeroSlot.None
        }).ToList();

    /// <summary>The keys for Talk, Dictate and Desktop, for each that is offered, needs no setup and
    /// has a key.</summary>
    public static IReadOnlyList<StudioHeroKey> KeysFor(ModesEnvironment env)
        => KeyModes
            .Where(mode => CortexModes.Offered(mode, env) && CortexModes.SetupFor(mode, env) == ModeSetup.None)
            .Select(mode => CortexModes.Info(mode, env))
            .Where(info => !string.IsNullOrEmpty(info.Key))
            .Select(info => Key(info.Mode, ModesText.TileName(info.Mode, info.Name), info.Key!))
            .ToList();

    // Dictate's key is held, so both its keycap and its spoken name say so; the others show the key alone.
    private static StudioHeroKey Key(CortexMode mode, string title, string key)
        => mode == CortexMode.Dictate
            ? new(title, StudioHeroText.Hold(ModesText.Keycap(key)), StudioHeroText.Hold(key))
            : new(title, ModesText.Keycap(key), key);

    /// <summary>Which briefing the words name: the latest briefing's slot when there is one, otherwise
    /// the slot shown on Today, with the time it was produced once it is ready.</summary>
    public static string BriefingLabelFor(TodayBriefing shown, Briefing? latest, TimeZoneInfo zone)
    {
        // The latest briefing wins over what Today shows. SlotKey "evening" and Detail "Evening"
        // are compared exactly, so case matters.
        var label = (latest is not null ? latest.SlotKey == "evening" : shown.Detail == "Evening")
            ? StudioHeroText.EveningBriefing
            : StudioHeroText.MorningBriefing;
        // The time is added only once the briefing is Ready and has a GeneratedDate, e.g. "Evening
        // briefing · " plus the clock text.
        return latest is { Status: BriefingStatus.Ready, GeneratedDate: { } generated }
            ? StudioHeroText.BriefingAt(label, RelativeTime.Clock(generated, zone))
            : label;
    }

    /// <summary>The line under the briefing's name: its summary, or its first item, or whether it is
    /// still being generated.</summary>
    public static string BriefingLineFor(Briefing? latest)
    {
        // Checked in order: no briefing, pending, summary, first item title, and finally "Ready to
        // read".
        if (latest is null) return StudioHeroText.BriefingReady;
        if (latest.Status == BriefingStatus.Pending) return StudioHeroText.BriefingGenerating;
        // A summary of only whitespace falls through to the first item.
        var summary = latest.Summary?.Trim();
        if (!string.IsNullOrEmpty(summary)) return summary;
        // Otherwise the first item, in the order the feed shows them.
        var first = Briefing.OrderedForFeed(latest.Items ?? Array.Empty<BriefingItem>()).FirstOrDefault();
        return string.IsNullOrEmpty(first?.Title) ? StudioHeroText.BriefingReady : first.Title;
    }

    private void OnDayChanged(object? sender, PropertyChangedEventArgs e)
    {
        // An empty or null property name means every property may have changed, so the Day is
        // re-read.
        if (string.IsNullOrEmpty(e.PropertyName) || DayProperties.Contains(e.PropertyName)) ReflectDay();
    }

    private readonly HomeViewModel _home;
    private readonly Func<ModesEnvironment> _modes;
    private readonly TimeProvider _clock;
    private readonly TimeZoneInfo _zone;

    private void ReflectDay()
    {
        // The deck depends on the hero slot, on whether a demo starter is set, and on whether the
        // tour is offered.
        var slides = SlidesFor(_home.HeroSlot, _startDemo is not null, _offersTour);
        if (!slides.SequenceEqual(_slides))
        {
            _slides = slides;
            Dots.Clear();
            // _slides is assigned first because Dot takes each slide's index and the count from
            // it.
            foreach (var slide in _slides) Dots.Add(Dot(slide));
            // The deck changed, so Current and everything derived from it may have moved,
            // including when the chosen slide left or came back.
            RaiseAll();
        }
        // With no briefing on Today, the label and line keep their last values.
        if (Today.Briefing is { } briefing)
        {
            BriefingLabel = BriefingLabelFor(briefing, _home.LatestBriefing, _zone);
            BriefingLine = BriefingLineFor(_home.LatestBriefing);
        }
        // A new briefing, or a message that wants an answer, while Today is shown.
        DayWantsALook = _home.ShowsToday && (Today.BriefingIsNew || Today.NeedsYou.HasRows);
        ReflectDots();
    }

    /// <summary>Marks which dot is shown, and puts news on the Day's dot while another slide is up and
    /// the Day wants a look.</summary>
    private void ReflectDots()
    {
        var current = Current;
        foreach (var dot in Dots)
        {
            dot.IsShown = dot.Slide == current;
            // The Day's dot shows news only while another slide is current, since the Day itself
            // is then out of view.
            dot.HasNews = dot.Slide == StudioHeroSlide.Day && current != StudioHeroSlide.Day && _dayWantsALook;
        }
    }

    private StudioHeroDot Dot(StudioHeroSlide slide) => new(slide, Name(slide), StudioHeroText.Position(Name(slide), Index(slide) + 1, _slides.Count));

    private int Index(StudioHeroSlide slide)
    {
        for (var i = 0; i < _slides.Count; i++) if (_slides[i] == slide) return i;
        return -1;
    }

    private void Step(int by)
    {
        var at = CurrentIndex + by;
        // Steps past either end do nothing; the deck does not wrap.
        if (at >= 0 && at < _slides.Count) Show(_slides[at]);
    }
}
