namespace Cortex.App.DemoMode;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.App.Shell.Studio;

/// <summary>
/// What the front page knows about this laptop: where calls go, whether the speech and voice
/// servers answer, and which language model is here.
/// </summary>
public sealed record DemoOnThisPc(DemoCallsGo Calls, bool? SpeechAnswers, bool? VoiceAnswers,
    bool FluxOnNpu, string? Model, string? ModelStatus, string? ModelDevice);

/// <summary>
/// One line of the front page's kit list: what the part is, then what it runs on here.
/// </summary>
public sealed record DemoPart(string Name, string Value);

/// <summary>
/// The front page: a short line about what running on this laptop means, three cards,
/// and the part of the kit that's here today.
/// </summary>
///
/// <remarks>
/// The page asks again for as long as it's on screen, so it doesn't keep showing news that
/// already came and went.
/// </remarks>
public sealed class DemoFrontViewModel : ObservableObject
{
    /// <remarks>
    /// Once the page is ready, how many ticks pass between asks.
    /// </remarks>
    private const int ReadyAsksEvery = 6;

    private readonly DemoModeStore store;
    private readonly Func<TourShelf> shelf;
    private readonly Action check;
    private readonly Func<DemoOnThisPc> onThisPc;

    /// <remarks>
    /// The state left on screen until the first ask has answered: not ready, rather than telling a
    /// visitor everything is fine while the checks are still running.
    /// </remarks>
    private DemoOnThisPc now = new(DemoCallsGo.CloudWorkOfflineOff, null, null, false, null, null,
        null);

    private IReadOnlyList<DemoPart> parts = [];
    private string? blocked;
    private int ticksSinceAsked;

    public DemoFrontViewModel(DemoModeStore store, Func<TourShelf> shelf,
        Action<TourOffer> start, Action check, Func<DemoOnThisPc> onThisPc)
    {
        this.store = store;
        this.shelf = shelf;
        this.check = check;
        this.onThisPc = onThisPc;

        Dictate = Row(CortexMode.Dictate, start);
        Meeting = Row(CortexMode.Meeting, start);
        Talk = Row(CortexMode.Talk, start);
        Cards = [Dictate, Meeting, Talk];

        store.PropertyChanged += OnStoreChanged;
        // Lays out the not-ready placeholder at once, so the page has its lines before the first
        // ask answers.
        Show(now);
    }

    /// <remarks>Mirrored from the store so a bound page can hide itself outside demo
    /// mode.</remarks>
    public bool IsShown => store.IsOn;

    public string Headline => "Talk to this laptop.\nIt does the rest.";

    public string Body =>
        "Dictation, meeting notes and a conversational voice agent, running entirely on this laptop. No\u00A0cloud needed.";

    public string StartTheTour => "Start the tour";

    public string OnThisPcTitle => "Running on this laptop";

    public string WifiLine => "Switch the Wi-Fi off. It still works.";

    /// <remarks>
    /// Ready only when calls stay on this PC, the speech server answers and a model is here;
    /// checking while calls stay here but the speech server hasn't answered yet.
    /// </remarks>
    public DemoReadiness Readiness => now.Calls != DemoCallsGo.ThisPc
        ? DemoReadiness.NotReady
        : now.SpeechAnswers == null ? DemoReadiness.Checking
        : now.SpeechAnswers == true && now.Model is not null ? DemoReadiness.Ready
        : DemoReadiness.NotReady;

    public string ReadinessText => Readiness switch
    {
        DemoReadiness.Ready => "Ready",
        DemoReadiness.Checking => "Checking",
        _ => "Not ready",
    };

    public StudioDotTone ReadinessTone => Readiness switch
    {
        DemoReadiness.Ready => StudioDotTone.Positive,
        DemoReadiness.Checking => StudioDotTone.Quiet,
        _ => StudioDotTone.Attention,
    };

    public DemoRowViewModel Dictate { get; }
    public DemoRowViewModel Meeting { get; }
    public DemoRowViewModel Talk { get; }

    public IReadOnlyList<DemoRowViewModel> Cards { get; }

    public string CloudSent => "0 KB";

    public string SentToTheCloud => "Sent to the cloud";

    /// <remarks>
    /// Only shown while calls stay on this PC.
    /// </remarks>
    public bool ShowsCloudSent => now.Calls == DemoCallsGo.ThisPc;

    public string? Warning => now.Calls switch
    {
        DemoCallsGo.CloudWorkOfflineOff => "Work offline is off, so calls use the cloud",
        DemoCallsGo.CloudSignedOut => "Not signed in, so calls use the cloud",
        DemoCallsGo.CloudDesktopControlOff => "Desktop Control is off, so calls use the cloud",
        _ => null,
    };

    public bool HasWarning => Warning is not null;

    /// <remarks>
    /// Only once the page is ready, rather than claiming it works before it does.
    /// </remarks>
    public bool ShowsWifiLine => Readiness == DemoReadiness.Ready;

    /// <remarks>
    /// Replaced whole on each change, so a bound list rebinds in one step.
    /// </remarks>
    public IReadOnlyList<DemoPart> Parts
    {
        get => parts;
        private set => Set(ref parts, value);
    }

    public string? Blocked
    {
        get => blocked;
        private set
        {
            // Dependents are raised only when the value actually changed.
            if (!Set(ref blocked, value)) return;
            Raise(nameof(HasBlocked));
            Raise(nameof(StartTheTourName));
        }
    }

    public bool HasBlocked => Blocked is not null;

    public string StartTheTourName => Blocked is { } blocked
        ? $"{StartTheTour}, {blocked}"
        : StartTheTour;

    /// <remarks>
    /// The moment the page is on screen it asks at once, rather than waiting for the clock.
    /// </remarks>
    public void Shown()
    {
        Ask();
        Refresh();
    }

    /// <remarks>Called on a timer while the page is on screen.</remarks>
    public void Tick()
    {
        // The counter moves only while ready. When not ready, every tick asks. When ready, ticks
        // 1–5 after an ask only refresh, and the 6th asks again.
        if (Readiness == DemoReadiness.Ready && ++ticksSinceAsked < ReadyAsksEvery)
        {
            Refresh();
            return;
        }
        Ask();
        Refresh();
    }

    private void Ask()
    {
        // Reset here so the count runs from the latest ask, whether Shown or Tick made it.
        ticksSinceAsked = 0;
        check();
    }

    public void Refresh()
    {
        var tours = shelf();
        // Consulted only when the shelf isn't blocked on its own. A non-null result also marks
        // every card as held.
        var held = tours.Blocked is null ? HoldsEveryCard(tours) : null;
        foreach (var card in Cards)
        {
            card.Show(
                tours.For(card.Mode),
                tours.Checking.Contains(card.Mode),
                DemoModeText.Missing(card.Mode, tours),
                held is not null);
        }

        // The page's line prefers the shelf's own block, then the whole-page line, then Talk's
        // note. Talk.CanStart is read after the loop has shown it the current shelf.
        Blocked = tours.Blocked ?? held ?? (Talk.CanStart ? null : Talk.Note);

        var here = onThisPc();
        // Records compare by value, so an unchanged answer skips rebuilding the lines and raising
        // their properties.
        if (here == now) return;
        Show(here);
    }

    /// <remarks>
    /// The one line that holds the whole page when no card can start. `null` while at least one
    /// card can still start, or while the cards say for themselves why they can't.
    /// </remarks>
    private string? HoldsEveryCard(TourShelf tours)
    {
        if (Cards.Any(card => tours.For(card.Mode) is not null)) return null;

        // Only a gap that holds all three cards can speak for the whole page.
        var cause = tours.Gaps.FirstOrDefault(gap =>
            Cards.All(card => DemoModeText.Holds(gap, card.Mode)));
        if (cause is not null) return DemoModeText.HoldsEveryTour(cause);

        if (Cards.All(card => tours.Checking.Contains(card.Mode))) return "Checking this PC…";

        // If any card is checking or held by its own gap, it says so itself. Only when none can
        // explain does the page fall back to the generic line.
        return Cards.Any(card => tours.Checking.Contains(card.Mode)
                || tours.Gaps.Any(held => DemoModeText.Holds(held, card.Mode)))
            ? null
            : "The tours aren't available on this PC.";
    }

    /// <remarks>
    /// Builds the lines once and reports every property that can change with them.
    /// </remarks>
    private void Show(DemoOnThisPc next)
    {
        now = next;
        // Without a model, its status is shown, or "Not downloaded" when there is no status.
        var model = next.Model is not null
            ? DemoModeText.ModelOn(next.Model, next.ModelDevice)
            : next.ModelStatus ?? "Not downloaded";
        Parts =
        [
            new DemoPart("Speech to text",
                Heard(next.SpeechAnswers, next.FluxOnNpu ? "Deepgram Flux, on the NPU" : "Deepgram Flux, on this PC")),
            new DemoPart("Text to speech", Heard(next.VoiceAnswers, "Deepgram Aura, on this PC")),
            new DemoPart("Language model", model),
        ];

        // These read `now` rather than a backing field, so they are raised by hand. Parts raises
        // through its own setter.
        Raise(nameof(Readiness));
        Raise(nameof(ReadinessText));
        Raise(nameof(ReadinessTone));
        Raise(nameof(ShowsCloudSent));
        Raise(nameof(Warning));
        Raise(nameof(HasWarning));
        Raise(nameof(ShowsWifiLine));

        // null means still checking, and false means the server didn't answer.
        static string Heard(bool? answers, string answering) =>
            answers == null ? "Checking…" : answers == true ? answering : "Speech server isn’t running";
    }

    private void OnStoreChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only IsOn feeds this page, so other store changes are ignored.
        if (e.PropertyName == nameof(DemoModeStore.IsOn))
        {
            Raise(nameof(IsShown));
        }
    }

    private static DemoRowViewModel Row(CortexMode mode, Action<TourOffer> start) =>
        new(mode, DemoModeText.FrontCard(mode), start);
}
