/*
 * Cuts the orb window's region from the current state and sends the orb home when nothing holds it
 * aside. ApplyRegion gathers the pressable rectangles, the opening card, the widened arc,
 * rectangles still held after a fold, and the path of any running track. It adds the region hold's
 * grace size and light, turns the result into physical-pixel shapes, and writes them only when
 * they differ from the last ones written. Unpin ends in ApplyRest, which crosses displays or
 * retargets.
 */
using System.Diagnostics;
using Cortex.App.Shared;
using Cortex.Core.Appearance.Orb;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    /// <summary>
    /// Look reports when the shrink or light grace ends; ApplyRegion schedules itself for those
    /// times.
    /// </summary>
    readonly DockedOrbRegionHold _regionHold = new(ShrinkHold, LightHold);

    bool Lit => _activity != OrbActivity.Idle || _litAtRest;

    void Unpin()
    {
        // Both pins must be gone, so CloseCard and ArcFolded each send the orb home only once the
        // other has also let go.
        if (_cardPinned || _arcPinned || _place == DockedOrbPlace.Home)
        {
            return;
        }
        _place = DockedOrbPlace.Home;
        ApplyRest();
    }

    // ----- placement -----------------------------------------------------------------------------

    /// <summary>Seconds of monotonic time.</summary>
    static double Now => Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;

    /// <summary>Snaps a point to the display's pixels.</summary>
    IslandPoint OnPixels(IslandPoint point)
    {
        // At scale 1.5, x = 10.3 gives 15.45 pixels, rounded to 15, back to 10.0 DIPs.
        double scale = Scale;
        return new IslandPoint(Math.Round(point.X * scale) / scale, Math.Round(point.Y * scale) / scale);
    }

    /// <summary>Cuts the window's region to the orb, the track it sweeps and the pieces around it.</summary>
    void ApplyRegion()
    {
        if (_display is null)
        {
            return;
        }
        double now = Now;
        (double? shrinkDue, double? lightDue) = _regionHold.Look(OrbSize, Lit, now);
        if (shrinkDue is { } shrink)
        {
            _oneShots.After(shrink, ApplyRegion);
        }
        if (lightDue is { } light)
        {
            _oneShots.After(light, ApplyRegion);
        }
        // Held rectangles drop 0.05 s early, so the one-shot that Hold sets for the hold's end
        // still finds them expired if its timer fires a little early.
        _held.RemoveAll(held => now >= held.Until - 0.05);
        // A background sample put off while pieces were out runs now.
        if (_behindWaits && !PiecesOut)
        {
            _behindWaits = false;
            LookBehind();
        }
        _hit.IsHitTestVisible = OrbTakes;

        List<IslandRect> takes = new(_interactive);
        if (_cardOpening is { } opening)
        {
            takes.Add(opening);
        }
        if (_arcExtent is { } arc)
        {
            takes.Add(arc.Inset(-12, -12));
        }
        takes.AddRange(_held.Select(held => held.Rect));

        // The larger hold size keeps the region from shrinking before the grace ends.
        double size = Math.Max(OrbSize, _regionHold.Size);
        bool lit = Lit || _regionHold.Lit;
        IslandPoint center = _track is { } moving ? moving.CenterAt(now - _trackStart) : _center;
        IslandRect? sweep = _track is { } sweeping
            ? DockedOrbSweep.Span(sweeping, now - _trackStart, _carried, Blend)
            : null;
        double radius = DockedOrbHits.Radius(size, lit, Blooming);
        // Widening the swept span by the hit radius covers the whole orb along its path.
        IslandRect? swept = sweep is { } span ? span.Inset(-radius, -radius) : null;
        DockedOrbHits.Inputs inputs = new(center, size, lit, Blooming, swept, takes,
            _drawnOnly.Concat(_onOrb).ToArray(), _crossing || _veiled,
            sweep ?? new IslandRect(_center.X, _center.Y, 0, 0), _restCenter);

        double scale = Scale;
        List<RegionShape> shapes = DockedOrbHits.Region(inputs)
            .Select(shape => RegionShape.From(shape.Rect.X, shape.Rect.Y, shape.Rect.Width, shape.Rect.Height,
                scale, 0, shape.Ellipse))
            .ToList();
        // GoTo, Cross and PlaceAgain clear _regionKey to force a rewrite.
        string key = string.Join(';', shapes);
        if (key == _regionKey)
        {
            return;
        }
        _regionKey = key;
        _floating.SetRegion(shapes);
    }
}
