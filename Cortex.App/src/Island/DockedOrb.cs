using System.Globalization;

namespace Cortex.App.Island;

/// <summary>The DWM truth of one settle window, from dwm.exe's etw-events-docked-settle-trace.py.</summary>
public readonly record struct DockedOrbDwmSpan(int Frames, int Dropped, double Hz, bool Frozen);

/// <summary>
/// One numeric pass over the retained dispatcher ticks.
///
/// One vblank answers "late against what": once the device names the
/// panel's own vblank anchor, catch-up is measured against it; without one it falls back to the
/// ticks' own median.
/// </summary>
public static class DockedOrbLateness
{
    /// <param name="ticks">
    /// Ascending (frames since arm, offset since anim.arm), possibly empty.
    /// </param>
    public static double[] Of(
        IReadOnlyList<(double Frames, double Offset)> ticks,
        double? vblank,
        double period)
    {
        // An empty list returns here, before lag[lag.Length / 2] would index an empty array.
        if (ticks.Count == 0)
        {
            return [];
        }

        // With a vblank anchor and a positive period, lateness is each tick's phase past the
        // anchor, folded into [0, period). The second modulo is needed because C# % keeps the
        // dividend's sign. For example, offset 3, anchor 10 and period 16.67 give -7, which
        // becomes 9.67.
        if (vblank is { } last && period > 0)
        {
            return ticks
                .Select(tick => ((tick.Offset - last) % period + period) % period)
                .ToArray();
        }

        // Without an anchor, each tick's lag is offset minus frames, and the middle element of the
        // sorted lags is the baseline. For an even count this is the upper middle. Lags 2, 3 and 9
        // give a baseline of 3 and lateness 0, 0 and 6, because early ticks clamp to zero.
        var lag = ticks.Select(tick => tick.Offset - tick.Frames).Order().ToArray();
        var typical = lag[lag.Length / 2];
        return ticks
            .Select(tick => Math.Max(0.0, tick.Offset - tick.Frames - typical))
            .ToArray();
    }
}

/// <summary>The one agreed "orb glide" line the docked-orb trace emits, pure so a test can pin its shape.</summary>
public static class DockedOrbGlideLine
{
    /// <param name="dwm">
    /// dwm.exe's frame census and refresh rate for the same settle window, or absent.
    /// </param>
    public static string Format(DockedOrbPacing.Report report, DockedOrbDwmSpan? dwm)
    {
        // "X but the DWM saw Y" is a reconciliation bug to never emit, so while the DWM is live
        // the visible line carries the DWM's own numbers.
        var live = dwm is { Frozen: false };
        // Frames and dropped come from the DWM only while it is live. A live value implies dwm has
        // a value.
        var frames = live ? dwm!.Value.Frames : report.Frames;
        var dropped = live ? dwm!.Value.Dropped : report.Dropped;
        // The rate comes from the DWM whenever it reports a positive Hz, frozen or not. Halves
        // round away from zero, so 59.5 becomes 60.
        var rate = dwm is { Hz: > 0 } d ? (int)Math.Round(d.Hz, MidpointRounding.AwayFromZero) : report.Hz;
        return string.Create(CultureInfo.InvariantCulture,
               $"docked orb glide kind={DockedOrbPacing.Name(report.Kind)} source={DockedOrbPacing.Name(report.Source)} hz={rate} frames={frames} " +
               $"secs={report.Seconds:0.00} median={report.MedianMs:0.0}ms worst={report.WorstMs:0.0}ms hitches={report.Hitches} dropped={dropped} " +
               $"late={report.Late} passes={report.PassesPerSecond:0}/s afterPass={report.AfterPass} tickWorst={report.TickWorstMs:0.00}ms");
    }

    /// <summary>"docked orb glide windows" — one line with every settle's rendered-yes and DWM-agree verdict.</summary>
    public static string FormatWindows(DockedOrbPacing.Report report, DockedOrbDwmSpan? dwm, double buildMs)
    {
        // Frozen is checked first, so a frozen span never reads as live.
        var dwmWas = dwm is { Frozen: true } ? "frozen" : dwm is null ? "none" : "live";
        return string.Create(CultureInfo.InvariantCulture, $"docked orb glide windows rendered={report.Frames} build={buildMs:0.00}ms dwm={dwmWas}");
    }
}

/// <summary>
/// The shapes that take input on the docked island —
/// the measure an exact fill used and a resting-surface circle now borrows.
/// </summary>
public static class DockedOrbHits
{
    /// <summary>The transparent grab halo's reach past the orb's own edge, in device px.</summary>
    public const double OrbReach = 6;

    /// <summary>The outermost drawn glow both pills paint past themselves — Paint(NotifyGlowExpand) x hovered, with headroom.</summary>
    public const double HaloReach = 0.9;

    /// <summary>The bloom puff both pills stamp past their glow — Paint.NotifyGlowExpand x the last pressed press-bloom alpha, with headroom.</summary>
    public const double BloomReach = 1.1;

    /// <summary>One device px of slack either way, so a retained value a hair shy of the drawn edge still hits.</summary>
    private const double Edge = 1;

    /// <summary>The orb's hit circle radius: half its size plus the grab halo, widened to cover the glow while lit and the bloom while blooming.</summary>
    public static double Radius(double size, bool lit, bool blooming)
    {
        // Lit and blooming can only widen the circle, never shrink it. The reaches are multiples
        // of size rather than device px: size 40 gives 26, then 37 while lit and 45 while
        // blooming.
        var radius = size / 2 + OrbReach;
        if (lit)
        {
            radius = Math.Max(radius, size * HaloReach + Edge);
        }

        if (blooming)
        {
            radius = Math.Max(radius, size * BloomReach + Edge);
        }

        return radius;
    }

    /// <summary>One dock tick's inputs, named rather than positional — every one is the atomic pass's own reading, none of them derived on a second pass.</summary>
    public readonly record struct Inputs(
        IslandPoint Center,
        double Size,
        bool Lit,
        bool Blooming,
        IslandRect? Path,
        IReadOnlyList<IslandRect> Interactive,
        IReadOnlyList<IslandRect> DrawnOnly,
        bool Crossing,
        IslandRect? Travel = null,
        IslandPoint Rest = default);

    /// <summary>One answer to "is this point on a shape that takes input": the rectangle and whether the hit region is its inscribed ellipse (the orb's own circle) rather than the rect itself.</summary>
    public readonly record struct Shape(IslandRect Rect, bool Ellipse);

    /// <summary>
    /// Every shape that takes input on the docked island this tick — empty while Crossing;
    /// otherwise the orb's own circle, the path rect, and
    /// every drawn interactive and drawn-only rect, each swept over wherever the island has
    /// travelled since it last sat at rest.
    /// </summary>
    public static IReadOnlyList<Shape> Region(Inputs inputs)
    {
        if (inputs.Crossing)
        {
            return [];
        }

        // The circle goes in as its bounding square, with Ellipse telling the hit test to use the
        // inscribed circle.
        var radius = Radius(inputs.Size, inputs.Lit, inputs.Blooming);
        var shapes = new List<Shape>
        {
            new Shape(new IslandRect(inputs.Center.X - radius, inputs.Center.Y - radius, 2 * radius, 2 * radius), Ellipse: true),
        };
        if (inputs.Path is { } path)
        {
            shapes.Add(new Shape(path, Ellipse: false));
        }

        // With no travel, a zero-size rect at Rest makes Swept return each rect unchanged, since
        // Rest cancels itself.
        var travel = inputs.Travel ?? new IslandRect(inputs.Rest.X, inputs.Rest.Y, 0, 0);
        // Rects with zero width or height are dropped before sweeping, so they never take input.
        shapes.AddRange((inputs.Interactive .Concat(inputs.DrawnOnly)).Where(Drawn).Select(rect => new Shape(Swept(rect, travel, inputs.Rest), Ellipse: false)));
        return shapes;
    }

    /// <summary>
    /// One interactive rect widened over where it has drawn — unchanged when no travel was drawn
    /// since the island last rested.
    /// </summary>
    public static IslandRect Swept(IslandRect rect, IslandRect travel, IslandPoint rest)
    {
        // The rect shifts by travel's min corner relative to rest and grows by travel's size. Rect
        // (10,10,20,20) with rest (100,100) and travel MinX 90, MinY 100, width 15, height 0
        // becomes (0,10,35,20).
        return new IslandRect(rect.X + travel.MinX - rest.X, rect.Y + travel.MinY - rest.Y, rect.Width + travel.Width, rect.Height + travel.Height);
    }

    /// <summary>Whether OrbHit() holds the pointer this tick — the orb's own ordinary/drawn shape over every pass, then, over the two pinned text passes only, whichever interactive shape this pass's own Pills() call drew.</summary>
    public static bool OrbTakes(DockedOrbPlace place, bool flying, bool cardArmed, bool arcOpen, bool crossing)
    {
        // Crossing always refuses the pointer. Otherwise an open arc always takes it. Failing
        // that, the orb place takes it unless flying, and any other place takes it only while the
        // card is armed.
        if (!crossing)
        {
            if (!arcOpen)
            {
                return place == DockedOrbPlace.Orb ? !flying : cardArmed;
            }

            return true;
        }

        return false;
    }

    private static bool Drawn(IslandRect rect) => rect.Width > 0 && rect.Height > 0;
}

/// <summary>
/// The Orb Panel's hover pill presenter.
///
/// The island owns the hover-exit decision, so the whole fade belongs to it.
/// </summary>
public sealed class DockedOrbHoverPillIntent
{
    /// <summary>120 ms in.</summary>
    public static readonly TimeSpan In = TimeSpan.FromMilliseconds(120);

    /// <summary>450 ms out.</summary>
    public static readonly TimeSpan Out = TimeSpan.FromMilliseconds(450);

    /// <summary>ease-in-out.</summary>
    public const double Fade = 0.15;

    private bool _allowed;
    private bool _overOrb;
    private bool _overPill;

    /// <summary>Whether the pill is on screen.</summary>
    public bool Shown { get; private set; }

    public bool Wanted => _allowed && (_overOrb || _overPill);

    /// <summary>Record the raw facts and return the fade to start, if the answer changed.</summary>
    public TimeSpan? Update(bool allowed, bool overOrb, bool overPill)
    {
        _allowed = allowed;
        _overOrb = overOrb;
        _overPill = overPill;
        // While disallowed the pill is hidden at once with no fade, even if it was shown.
        if (!allowed)
        {
            // The drawn pill has already stopped producing hit regions, so an inherited true
            // hover cannot otherwise force it onscreen-and-transparent while unavailable.
            _overPill = false;
            Shown = false;
            return null;
        }

        if (Wanted == Shown)
        {
            return null;
        }

        // A fade starts only when Wanted differs from Shown. Shown itself is not updated here;
        // Settle commits it.
        return Wanted ? In : Out;
    }

    /// <summary>Commit the raw facts without starting a fade, for the suppress path that cancels one.</summary>
    public bool Settle()
    {
        // Shown is committed without a fade, so the next Update compares against this value.
        Shown = Wanted;
        return Shown;
    }
}

/// <summary>
/// Where the keyboard goes when Cortex hands it back.
///
/// The common case is returning to the app that had it — including after a click on Cortex's
/// own surface, where the capture never ran for want of a foreground change. When no foreground
/// change ever named a home, the fallback is the last window that was foreground outside Cortex.
/// </summary>
public sealed class DockedOrbKeyboardReturn
{
    private long _lastElsewhere;

    /// <summary>The window that had the keyboard — the natural home.</summary>
    public long WasWith { get; private set; }

    /// <summary>Whether WasWith is the fallback rather than the window Cortex was taken from.</summary>
    public bool Borrowed { get; private set; }

    /// <summary>A foreground change outside Cortex: remembered as the fallback home, and the current record is spent.</summary>
    public void Saw(long foreground, bool ours)
    {
        // Cortex's own windows and a zero handle are never recorded as the fallback.
        if (ours || foreground == 0)
        {
            return;
        }

        _lastElsewhere = foreground;
        // Any outside foreground change spends the current home.
        Forget();
    }

    /// <summary>
    /// A click handed the keyboard away: the window outside Cortex that now holds it wins;
    /// otherwise an empty record falls back to the last window seen outside Cortex.
    /// </summary>
    public void Took(long foreground, bool ours)
    {
        // An outside window always overrides the record. Otherwise the fallback only fills an
        // empty record and never replaces an existing home.
        Borrowed = false;
        if (!ours && foreground != 0)
        {
            WasWith = foreground;
            return;
        }

        if (WasWith == 0)
        {
            WasWith = _lastElsewhere;
        }
    }

    /// <summary>Cortex itself became active: a click on its surface, or anything that already raised it.</summary>
    public void Activated()
    {
        // This only fills an empty record, and marks it Borrowed because it is the fallback rather
        // than the window Cortex was taken from.
        if (WasWith != 0 || _lastElsewhere == 0)
        {
            return;
        }

        WasWith = _lastElsewhere;
        Borrowed = true;
    }

    /// <summary>
    /// Step's own hand-back. Spends the record and returns the window to restore while Cortex
    /// holds the foreground; zero otherwise, or when no home was ever observed.
    /// </summary>
    public long HandBack(bool ours)
    {
        // The record is spent even when Cortex lacks the foreground and zero is returned.
        var home = WasWith;
        Forget();
        return ours ? home : 0;
    }

    /// <summary>The record is spent — on a real transfer, and on anything that proved the foreground is back with Cortex.</summary>
    public void Forget()
    {
        WasWith = 0;
        Borrowed = false;
    }
}
