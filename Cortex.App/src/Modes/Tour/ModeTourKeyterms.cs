using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Modes.Tour;

/// <summary>Words one tour expects her to say — what the recognizer is asked to hear — and the ear that hears them.</summary>
public sealed record ModeTourTerms(ModeTourEar Ear, IReadOnlyList<string> Terms);

/// <summary>
/// Which keyterms hold while a tour runs.
/// </summary>
public sealed class ModeTourKeyterms
{
    /// <summary>
    /// This stays null until Follow is called, and On returns none until then.
    /// </summary>
    private ModeTourStore? tours;

    /// <summary>What each tour needs heard — nothing else declares keyterms.</summary>
    public static readonly IReadOnlyDictionary<string, ModeTourTerms> ByTour = new Dictionary<string, ModeTourTerms>
    {
        ["dictation"] = new(ModeTourEar.Press, Array.Empty<string>()),
        ["live-audio"] = new(ModeTourEar.Meeting, new[] { "Hey Cortex" }),
        ["live-audio-podcast"] = new(ModeTourEar.Meeting, new[] { "Hey Cortex" }),
        ["coding"] = new(ModeTourEar.Commands, new[] { "breakout", "donut bricks" }),
        ["talk"] = new(ModeTourEar.Call, new[] { "NPU" }),
        ["photo-booth"] = new(ModeTourEar.Call, Array.Empty<string>()),
    };

    /// <summary>The tour's set, or none for a tour that declares nothing.</summary>
    public static SpeechKeyterms Set(string tourId) => ByTour.TryGetValue(tourId, out var terms)
        ? SpeechKeyterms.Of("tour:" + tourId, terms.Terms)
        : SpeechKeyterms.None;

    /// <summary>The running tour's set when it belongs to this ear, none otherwise.</summary>
    public SpeechKeyterms On(ModeTourEar ear)
        => (tours?.IsRunning is true
            && tours.Tour is { } tour
            && ByTour.TryGetValue(tour.Id, out var terms)
            && terms.Ear == ear)
            ? Set(tour.Id)
            : SpeechKeyterms.None;

    /// <summary>Follows the store, logging each tour's keyterms and ear as it starts.</summary>
    public void Follow(ModeTourStore store, Action<string> log)
    {
        tours = store;
        // Only tour starts are logged here; the keyterms themselves are looked up fresh on every
        // call to On.
        store.Started += tour =>
        {
            // "-" marks a tour that declares no keyterms and so has no ear.
            var ear = ByTour.TryGetValue(tour.Id, out var terms) ? terms.Ear.ToString().ToLowerInvariant() : "-";
            log($"[tour] {Set(tour.Id).Logged} ear={ear}");
        };
    }

    /// <summary>
    /// The press's keyterms: the running tour's set for the press ear, then the feature's own.
    /// </summary>
    public SpeechKeyterms ForPress(SpeechKeyterms own) => On(ModeTourEar.Press).Then(own);
}
