namespace Cortex.App.Modes.Tour;

/// <summary>
/// The tours on offer right now: each offer, the line that blocks them all when there is one,
/// the modes still checking for what their tour needs, and the parts this PC lacks.
/// </summary>
public sealed record TourShelf(IReadOnlyList<TourOffer> Offers, string? Blocked)
{
    /// <summary>A shelf with nothing on it.</summary>
    public static readonly TourShelf Empty = new([], null);

    /// <summary>The modes whose tour is still waiting to hear whether it can run.</summary>
    public IReadOnlySet<CortexMode> Checking { get; init; } = new HashSet<CortexMode>();

    /// <summary>The parts this PC lacks, with the tours that need each.</summary>
    public IReadOnlyList<TourGap> Gaps { get; init; } = [];

    /// <summary>Whether a tour is running right now.</summary>
    public bool TourRunning { get; init; }

    /// <summary>Every offer that takes this mode, first offer first.</summary>
    public IReadOnlyList<TourOffer> AllFor(CortexMode mode) =>
        [.. Offers.Where(offer => offer.Tour.Mode == mode)];

    /// <summary>The mode's first offer, or null when it has none.</summary>
    public TourOffer? For(CortexMode mode) => Offers.FirstOrDefault(offer => offer.Tour.Mode == mode);

    /// <summary>Whether the mode has no tour yet: the tours do not teach it.</summary>
    public bool ComingSoon(CortexMode mode) => !ModeTours.Taught.Contains(mode);

    /// <summary>The gap for this part, or null when this PC has it.</summary>
    public TourGap? GapFor(TourPart part) => Gaps.FirstOrDefault(gap => gap.Part == part);
}
