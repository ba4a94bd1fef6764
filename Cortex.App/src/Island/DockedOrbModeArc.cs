namespace Cortex.App.Island;

using System;
using System.Collections.Generic;
using System.Linq;
using Cortex.App.Modes;

/// <summary>
/// Where the modes open around a docked orb: a set of chips in an arc, with a caption beyond them.
/// </summary>
/// <remarks>
/// The arc faces away from the taskbar's edge, so it opens below the orb when the taskbar is at the
/// top, and turns round when that would take it further off the visible frame than the other way.
/// </remarks>
public sealed record DockedOrbModeArc
{
    /// <summary>How far the chips stand off the orb.</summary>
    public const double Radius = 96;
    /// <summary>How much the arc is flattened along the way it faces.</summary>
    public const double VerticalScale = 0.92;
    /// <summary>Between two chips, in degrees.</summary>
    public const double AngleStep = 36;
    /// <summary>A chip's width and height.</summary>
    public const double ChipDiameter = 40;
    /// <summary>The caption over the set.</summary>
    public static readonly IslandSize CaptionSize = new(240, 40);
    /// <summary>The gap between the caption and the chips.</summary>
    public const double CaptionGap = 8;
    /// <summary>How far past a chip the hover keeps it, so crossing between them holds.</summary>
    public const double HitPadding = 12;

    /// <summary>How many chips the arc holds.</summary>
    public int Count { get; }

    /// <summary>Which way the arc opens from the orb.</summary>
    public DockedOrbFacing Faces { get; }

    /// <summary>How far the arc is moved to stay inside the visible frame.</summary>
    public IslandSize Shift { get; }

    /// <summary>
    /// Lays the arc out facing away from the taskbar. With a visible frame, it is turned round when
    /// that spills less past the frame, then shifted to land inside it.
    /// </summary>
    public DockedOrbModeArc(
        int count, IslandPoint orbCenter, IslandRect? visibleFrame, TaskbarEdge taskbar = TaskbarEdge.Bottom)
    {
        // Negative counts are kept here; ChipCenters treats them as zero chips.
        Count = count;
        Faces = DockedOrbTaskbar.Away(taskbar);
        // Without a frame the arc keeps its away-from-taskbar facing and a zero Shift.
        if (visibleFrame is not { } frame) return;
        // Lays out an unshifted arc with the given facing. Extent is relative to the orb, so it is
        // offset to the orb's real position before being measured against the frame.
        IslandRect Flow(DockedOrbFacing faces) => new DockedOrbModeArc(count, faces, default).Extent
            .Offset(orbCenter.X, orbCenter.Y);
        var first = Flow(Faces);
        var flipped = Flow(DockedOrbTaskbar.Opposite(Faces));
        var spill = Overrun(first, frame, Faces);
        // It turns only when the first facing actually spills and the other way spills strictly
        // less. A tie keeps the facing away from the taskbar.
        var opens = spill > 0 && spill > Overrun(flipped, frame, DockedOrbTaskbar.Opposite(Faces));
        if (opens) Faces = DockedOrbTaskbar.Opposite(Faces);
        // The shift is worked out from whichever extent was kept, so it matches Faces.
        var laid = opens ? flipped : first;
        // Each axis is nudged on its own. With a frame 0..1000 and an extent -20..100, Shift is
        // +20.
        Shift = new IslandSize(Nudge(laid.MinX, laid.MaxX, frame.MinX, frame.MaxX),
            Nudge(laid.MinY, laid.MaxY, frame.MinY, frame.MaxY));
    }

    /// <summary>An arc with its facing and shift already settled.</summary>
    private DockedOrbModeArc(int count, DockedOrbFacing faces, IslandSize shift)
    {
        Count = count; Faces = faces; Shift = shift;
    }

    /// <summary>How far past the frame's edge on the facing side the placed extent reaches.</summary>
    private static double Overrun(IslandRect placed, IslandRect frame, DockedOrbFacing faces) =>
        faces is DockedOrbFacing.Down ? placed.MaxY - frame.MaxY
        : faces is DockedOrbFacing.Right ? placed.MaxX - frame.MaxX
        : faces is DockedOrbFacing.Left ? frame.MinX - placed.MinX
        : frame.MinY - placed.MinY;

    /// <summary>Along one line, how far a span over the frame is moved to land inside it.</summary>
    private static double Nudge(double low, double high, double lower, double upper) =>
        high - low > upper - lower ? (lower + upper) / 2 - (low + high) / 2
        : low < lower ? lower - low : high > upper ? upper - high : 0;
    /// <summary>True when it opens below the orb rather than above it.</summary>
    public bool OpensBelow => Faces == DockedOrbFacing.Down;

    /// <summary>The hint shown for a mode's chip.</summary>
    public static string HowTo(ModeRow row)
    {
        // The order matters: an unpickable mode shows this even when it also needs setup.
        if (!row.CanBePicked) return "Not offline yet";
        if (row.State == ModeState.NeedsSetup)
            return IslandCallText.SetupLine(row.Setup) ?? row.SetupText;
        if (row.Info.Phrase is not null) return row.Info.Hint;
        // An empty or missing key gives null, so no hint is shown.
        return row.Info.Key is { Length: > 0 } key ? key : null;
    }
    /// <summary>A chip's angle around the orb, in degrees, centred on the way the arc faces.</summary>
    public double Angle(int index)
    {
        // This centres the fan on the facing direction. With 5 chips the offsets run -72, -36, 0,
        // 36, 72; with 4 they run -54, -18, 18, 54. Index 0 ends up leftmost when the arc opens up
        // or down, and topmost when it opens sideways, so Previous moves towards index 0.
        var turning = (index - (Count - 1) / 2.0) * AngleStep;
        return Faces switch
        {
            DockedOrbFacing.Down => 90 - turning,
            DockedOrbFacing.Right => 0 + turning,
            DockedOrbFacing.Left => 180 - turning,
            _ => -90 + turning,
        };
    }

    /// <summary>A chip's centre, relative to the orb's centre.</summary>
    public IslandPoint ChipCenter(int index)
    {
        var radians = Angle(index) * Math.PI / 180;
        // The reach along the other axis is 96 × 0.92 = 88.32, while the reach along the Upright
        // axis stays 96.
        var (horizontal, vertical) = DockedOrbTaskbar.Upright(Faces) ? (1d, VerticalScale) : (VerticalScale, 1d);
        // Shift is added to every chip, so the chips and the caption move together.
        return new IslandPoint(
            Radius * horizontal * Math.Cos(radians) + Shift.Width,
            Radius * vertical * Math.Sin(radians) + Shift.Height);
    }
    /// <summary>The caption's centre, beyond the chips on the side they face.</summary>
    public IslandPoint CaptionCenter
    {
        get
        {
            var chips = ChipCenters;
            // 28 is half a chip (20) plus CaptionGap (8), so the caption's near edge sits 8 past
            // the outermost chip. This gives 48 when Upright and 148 otherwise.
            var across = 28 + (DockedOrbTaskbar.Upright(Faces)
                ? CaptionSize.Height : CaptionSize.Width) / 2;
            // With no chips, the caption is measured from the shifted orb centre.
            return Faces switch
            {
                DockedOrbFacing.Down => new IslandPoint(Shift.Width, (chips.Count > 0 ? chips.Max(c => c.Y) : Shift.Height) + across),
                DockedOrbFacing.Right => new IslandPoint((chips.Count > 0 ? chips.Max(c => c.X) : Shift.Width) + across, Shift.Height),
                DockedOrbFacing.Left => new IslandPoint((chips.Count > 0 ? chips.Min(c => c.X) : Shift.Width) - across, Shift.Height),
                _ => new IslandPoint(Shift.Width, (chips.Count > 0 ? chips.Min(c => c.Y) : Shift.Height) - across),
            };
        }
    }

    /// <summary>Everything the arc draws, around its orb.</summary>
    public IslandRect Extent
    {
        get
        {
            var chip = new IslandSize(ChipDiameter, ChipDiameter);
            // Seeding with the caption's rect keeps the extent non-empty even with zero chips.
            return ChipCenters.Aggregate(
                DockedOrbRects.Around(CaptionCenter, CaptionSize),
                (box, center) => DockedOrbRects.Union(box, DockedOrbRects.Around(center, chip)));
        }
    }

    /// <summary>Everything it takes in: what it draws, widened so crossing between two holds.</summary>
    public IslandRect HitArea => Extent.Inset(-HitPadding, -HitPadding);

    /// <summary>
    /// Rebuilt on every read, so CaptionCenter and Extent each lay the chips out afresh. A negative
    /// Count gives no chips.
    /// </summary>
    private IReadOnlyList<IslandPoint> ChipCenters =>
        Enumerable.Range(0, Math.Max(Count, 0)).Select(ChipCenter).ToList();
}

/// <summary>
/// How the set moves: at what scale it travels and when each chip opens and closes.
/// </summary>
public readonly record struct DockedOrbModeArcMotion(bool ReduceMotion)
{
    /// <summary>The opening spring's response and damping.</summary>
    public const double OpenResponse = 0.42, OpenDamping = 0.72;
    /// <summary>Between one chip opening and the next, in seconds.</summary>
    public const double OpenStagger = 0.03;
    /// <summary>How long a chip's own name takes to show, once it has moved.</summary>
    public const double FadeIn = 0.16;
    /// <summary>How long the set takes to go back in, in seconds.</summary>
    public const double CloseDuration = 0.3;
    /// <summary>Between one chip closing and the next, in seconds.</summary>
    public const double CloseStagger = 0.022;
    /// <summary>How small the set opens at, so it is reaching out rather than appearing in place.</summary>
    public const double ClosedScale = 0.35;
    /// <summary>How much the chip under the pointer is grown.</summary>
    public const double HoverScale = 1.1;

    /// <summary>True when the set travels rather than appearing where it sits.</summary>
    public bool Travels => !ReduceMotion;

    /// <summary>Where travel starts: smallest, unless motion is reduced.</summary>
    public double StartScale => ReduceMotion ? 1 : ClosedScale;

    /// <summary>The scale of the hovered chip: grown, unless motion is reduced.</summary>
    public double HoveredScale => ReduceMotion ? 1 : HoverScale;

    /// <summary>When a chip starts opening, in seconds.</summary>
    public double OpenDelay(int index) => ReduceMotion ? 0 : Math.Max(index, 0) * OpenStagger;

    /// <summary>How long the set takes to open, in seconds.</summary>
    public double OpenTime(int count) => ReduceMotion ? 0 : OpenResponse + OpenDelay(count - 1);

    /// <summary>How long the set takes to go back in, in seconds.</summary>
    public double FoldTime(int count) => CloseDuration + (ReduceMotion ? 0 : Math.Max(count - 1, 0) * CloseStagger);

    /// <summary>
    /// When each chip goes back in: the picked one first, then the rest from the last to the first.
    /// </summary>
    public IReadOnlyList<double> CloseDelays(int count, int? picked)
    {
        // The array always has one entry per chip, even when nothing is staggered.
        var times = new double[Math.Max(count, 0)];
        if (ReduceMotion || count <= 0) return times;
        // A picked index outside the set is ignored, and the plain last-to-first order is used.
        var first = picked is >= 0 && picked.Value < count ? picked.Value : (int?)null;
        // With count 4 and chip 1 picked, the order is 1, 3, 2, 0, giving delays of 0, 0.022,
        // 0.044 and 0.066 s respectively.
        var order = (first is { } f ? new[] { f } : Array.Empty<int>())
            .Concat(Enumerable.Range(0, count).Reverse().Where(chip => chip != first));
        var step = 0;
        foreach (var chip in order) times[chip] = step++ * CloseStagger;

        return times;
    }
}

/// <summary>A key pressed, with the set's size at the time.</summary>
public readonly record struct DockedOrbArcKeyPress(DockedOrbArcKey Key, int Count);

/// <summary>The keys that move the picking, and what each one means.</summary>
public static class DockedOrbArcKeys
{
    /// <summary>
    /// Windows virtual-key codes. Enter and space pick; the arrows that run along the arc step
    /// through it, left and right when it opens up or down, up and down when it opens sideways.
    /// </summary>
    public const int Return = 0x0D, Space = 0x20;
    /// <summary>
    /// The arrows that run across the arc map to nothing.
    /// </summary>
    public const int LeftArrow = 0x25, UpArrow = 0x26, RightArrow = 0x27, DownArrow = 0x28;

    /// <summary>
    /// Without a facing this assumes Up, so left and right step through the chips.
    /// </summary>
    public static DockedOrbArcKey? FromVirtualKey(int virtualKey, DockedOrbFacing faces = DockedOrbFacing.Up) => virtualKey switch
    {
        Return or Space => DockedOrbArcKey.Pick,
        LeftArrow when DockedOrbTaskbar.Upright(faces) => DockedOrbArcKey.Previous,
        RightArrow when DockedOrbTaskbar.Upright(faces) => DockedOrbArcKey.Next,
        UpArrow when !DockedOrbTaskbar.Upright(faces) => DockedOrbArcKey.Previous,
        DownArrow when !DockedOrbTaskbar.Upright(faces) => DockedOrbArcKey.Next,
        _ => null,
    };
}

/// <summary>Which chip the arrow keys have reached.</summary>
/// <remarks>
/// `Index` is unclamped: it may fall outside a changed set, so the bound is applied where the
/// position is used, not where it is moved.
/// </remarks>
public sealed class DockedOrbArcFocus
{
    public DockedOrbArcFocus(int? index = null) => Index = index;

    public int? Index { get; private set; }

    /// <summary>
    /// Steps around the set, wrapping at the ends. With nothing reached yet, previous lands on the
    /// last chip and next on the first.
    /// </summary>
    public void Move(DockedOrbArcKey key, int count)
    {
        // An empty set drops the focus, so the next arrow into a filled set starts fresh.
        if (count <= 0) Index = null;
        else if (key is DockedOrbArcKey.Previous) Index = Index is { } at ? Wrap(at - 1, count) : count - 1;
        else if (key is DockedOrbArcKey.Next) Index = Index is { } at ? Wrap(at + 1, count) : 0;
        // Otherwise - Pick, or a key that means nothing here - Index stays where it is.
    }

    /// <summary>
    /// C#'s % keeps the dividend's sign (-1 % 5 is -1), so count is added before the second modulo
    /// to land on 4.
    /// </summary>
    private static int Wrap(int index, int count) => ((index % count) + count) % count;
}

/// <summary>
/// The state of a set of chips: the one under the pointer, the one the arrows have reached,
/// and the one picked.
/// </summary>
public sealed class DockedOrbModeArcChips
{
    private readonly Func<int, bool> _pickable;
    private DockedOrbArcFocus _focus = new();

    public DockedOrbModeArcChips(int count, Func<int, bool> pickable = null)
    {
        Count = Math.Max(count, 0);
        // With no predicate, every chip in range can be picked.
        _pickable = pickable ?? (_ => true);
    }

    /// <summary>Whether a mode opens its choices as a set of chips: every mode but Coding.</summary>
    public static bool Fans(Cortex.App.Modes.CortexMode mode) => mode is not Cortex.App.Modes.CortexMode.Coding;

    public int Count { get; }

    /// <summary>Where the pointer rests; cleared when it leaves, picked or not.</summary>
    public int? Hovered { get; private set; }

    /// <summary>The chip picked, once it has been.</summary>
    public int? Picked { get; private set; }

    /// <summary>True once an arrow key has moved the focus.</summary>
    public bool FocusShown { get; private set; }

    /// <summary>The chip the arrows have reached, when shown and within the set.</summary>
    public int? Focused =>
        FocusShown && _focus.Index is { } index && index >= 0 && index < Count ? index : null;

    /// <summary>The chip whose name is shown: none once one is picked, else the focused or hovered one.</summary>
    public int? Captioned => Picked is not null ? null : Focused ?? Hovered;

    /// <summary>True for the hovered or the picked chip.</summary>
    public bool Lit(int index) => Hovered == index || Picked == index;

    /// <summary>True for the chip the arrows have reached, while nothing is picked.</summary>
    public bool Ringed(int index) => Picked is null && Focused == index;

    /// <summary>Records where the pointer rests; clears it for the chip it has left.</summary>
    /// <remarks>
    /// While the focus is shown it follows the pointer. Nothing is hovered once a chip is picked.
    /// </remarks>
    public void Hover(int index, bool inside)
    {
        // Only the chip currently hovered can clear it, so a late leave from a chip already left
        // does not undo the new hover.
        if (!inside) { if (Hovered == index) Hovered = null; return; }
        if (Picked is null && index >= 0 && index < Count)
        {
            Hovered = index;
            // Once the keys are in use, the pointer moves the focus too, and the next arrow steps
            // from there.
            if (FocusShown) _focus = new DockedOrbArcFocus(index);
        }
    }

    /// <summary>
    /// Handles a key and returns the chip it picked, if any: with a chip already picked nothing happens.
    /// </summary>
    public int? Press(DockedOrbArcKey key)
    {
        // A chip is picked at most once. Later keys are swallowed until a new set is made.
        if (Picked is not null || Count == 0) return null;

        // Keyboard focus wins over the pointer. A refused pick returns null and leaves everything
        // as it was.
        if (key is DockedOrbArcKey.Pick) return (Focused ?? Hovered) is { } chip && Pick(chip) ? chip : null;

        // The first arrow starts from the chip under the pointer, if there is one.
        if (_focus.Index is null && Hovered is { } hovered) _focus = new DockedOrbArcFocus(hovered);
        _focus.Move(key, Count);
        // From here on the focus ring is shown and Captioned prefers it to the hover.
        FocusShown = true;
        return null;
    }

    /// <summary>
    /// Picks a chip: refused when one is picked already, when the index is outside the set, or when
    /// the predicate refuses it.
    /// </summary>
    public bool Pick(int index)
    {
        // The range is checked before the predicate, so the predicate is only ever called with an
        // index inside the set.
        if (Picked is not null || index < 0 || index >= Count || !_pickable(index)) return false;

        Picked = index;
        // Clearing the hover leaves only the picked chip lit.
        Hovered = null;
        return true;
    }
}
