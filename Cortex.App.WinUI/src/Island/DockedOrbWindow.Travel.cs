using System.Diagnostics;
using System.Globalization;
using System.Numerics;
using Cortex.App.Composition;
using Cortex.App.Shared;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    const double ReportEvery = 5; // Seconds of measured frame clock per report.
    const int KeptTicks = 1200;   // ~20 s at 60 Hz, more than one report needs.

    DockedOrbPacing.Kind _measureKind = DockedOrbPacing.Kind.Answer;
    DockedOrbDwmSample? _dwmStart;
    double _measureStart;
    double _buildWorst;
    readonly List<(double Rendering, double At, double Read)> _ticks = new(KeptTicks);
    readonly List<double> _passes = [];
    double _lastRendering = double.NaN;
    bool _measuring;

    /// <summary>
    /// Seconds over which a track that replaces one under way blends from where the stage was, so
    /// a retarget mid-way does not judder.
    /// </summary>
    const double Blend = 0.1;
    const double ShrinkHold = 0.6;
    const double LightHold = 1.6;
    const double BloomHold = 0.95;
    DockedOrbPlace _place = DockedOrbPlace.Home;
    DockedOrbPlace? _lastPlace;
    DockedOrbGlide _glide;
    DockedOrbTrack? _track;
    double _trackStart;
    int _trackId;
    IslandPoint _restCenter; // Where the orb sits while nothing is crossing.
    IslandPoint _center;     // The one place the rest of the window reads, moved or not.
    IslandRect? _carried;    // The span the replaced track was still sweeping, which the new one blends from.
    bool _stageFaded;        // The window's content was left translucent by a track's fades.
    bool _landing;           // The orb is flying to a new place; the background is not sampled until it lands.
    string? _regionKey;

    DispatcherQueueTimer _roamTick = null!;
    DispatcherQueueTimer _roamDue = null!;
    DockedOrbRoam.Destination? _resting;
    Cortex.Windows.Hands.ForegroundEvents? _foreground;
    DockedOrbWindowWatch? _watch;

    public IslandPoint RestCenter => _restCenter;
    /// <summary>The point the orb draws at this frame.</summary>
    public IslandPoint Center => _track is { } track ? track.CenterAt(Now - _trackStart) : _center;
    /// <summary>Where the orb is headed: the end of the track in hand, not the moment being played.</summary>
    public IslandPoint Spot => (_track?.Final ?? _glide).Target;
    public bool Landing => _landing;

    DockedOrbGlide.Frame Inputs(double now) =>
        new(_place, now, 0, _room, OrbSize, PairExtent(), ReduceMotion, RestingHome, _taskbar);

    /// <summary>What the card and the orb will hold together, relative to the orb's centre. Empty
    /// when there is no card.</summary>
    IslandRect PairExtent()
    {
        if (_place != DockedOrbPlace.Card || _cardSize.Width <= 0 || _cardSize.Height <= 0)
        {
            return default;
        }
        // While a track plays, the pair is measured from where the orb is this frame.
        IslandPoint landing = _track is null ? _center : Center;
        DockedOrbLayout layout = new(landing, OrbSize, _cardSize, _room, _tuning, _taskbar, _cardEnclosure);
        IslandRect both = DockedOrbRects.Union(layout.Panel, layout.Orb);
        return both.Offset(-landing.X, -landing.Y);
    }

    void Retarget()
    {
        if (_display is null || _crossing)
        {
            // The orb keeps where the crossing left it.
            return;
        }

        double now = Now;
        // What the orb is doing right now, as a starting state, so nothing judders.
        bool busy = _track is not null;
        // Starting from the state the running track has reached keeps speed and position
        // continuous.
        DockedOrbGlide from = _track is { } current ? current.StateAt(now - _trackStart) : _glide;
        long built = Stopwatch.GetTimestamp();
        DockedOrbTrack track = DockedOrbTrack.Build(from, Inputs(now), Scale, _tuning);
        NoteBuild(Stopwatch.GetElapsedTime(built).TotalMilliseconds);
        if (_lastPlace != _place)
        {
            _lastPlace = _place;
            // The rest centre moves only when the place changes, to the target the new track
            // starts toward.
            SetRest(track.StateAt(0).Target);
        }
        Play(track, now, continuing: busy);
    }

    void Play(DockedOrbTrack track, double now, bool continuing)
    {
        // Each play gets a new id, so a replaced track's batch completion and sweep follow-ups are
        // ignored.
        int id = ++_trackId;
        // A track that does not move is applied at once with no animation, and any fade left over
        // is undone.
        if (!track.Moves)
        {
            _track = null;
            _glide = track.Final;
            _center = track.Steps[^1].Center;
            _carried = null;
            _landing = false;
            SetStage(_center);
            if (_stageFaded)
            {
                FadeStageIn();
            }
            Rested();
            return;
        }

        // The span the old track was still sweeping is carried into the region while the new track
        // blends.
        _carried = continuing && _track is { } previous
            ? DockedOrbSweep.Span(previous, now - _trackStart, _carried, Blend)
            : null;
        _track = track;
        _trackStart = now;
        // A flight suppresses sampling until Landed.
        _landing = track.Flies;
        ApplyRegion();
        FollowSweep(id);

        // The batch covers the animations started before End. Its completion lands the track only
        // if no newer track has started.
        CompositionScopedBatch batch = _compositor.CreateScopedBatch(CompositionBatchTypes.Animation);
        _stageVisual.StartAnimation("Translation", Keyframes(track, continuing));
        if (track.Fades.Count > 0)
        {
            StartFades(track);
        }
        else if (_stageFaded)
        {
            FadeStageIn();
        }
        batch.End();
        batch.Completed += (_, _) =>
        {
            if (id == _trackId)
            {
                Landed();
            }
        };
        BeginMeasure();
    }

    /// <summary>Recuts the region as the track sweeps, for as long as the sweep asks.</summary>
    void FollowSweep(int id)
    {
        // The region is recut every 40 ms until the sweep says it no longer changes.
        _oneShots.After(0.04, () =>
        {
            if (id != _trackId || _track is not { } track)
            {
                return;
            }
            ApplyRegion();
            if (DockedOrbSweep.LooksAgain(track, Now - _trackStart))
            {
                FollowSweep(id);
            }
        });
    }

    Vector3KeyFrameAnimation Keyframes(DockedOrbTrack track, bool continuing)
    {
        Vector3KeyFrameAnimation animation = _compositor.CreateVector3KeyFrameAnimation();
        LinearEasingFunction linear = _compositor.CreateLinearEasingFunction();
        double duration = track.Duration;
        IslandPoint first = track.Steps[0].Center;
        foreach (DockedOrbTrack.Step step in track.Steps)
        {
            // Math.Min keeps a step past the duration at the end of the animation.
            float at = (float)Math.Min(1, step.Time / duration);
            // With Blend = 0.1, a step at 0.04 s keeps 0.6 of the gap between the old stage
            // position and this track's start.
            if (continuing && step.Time < Blend)
            {
                // Fades out the offset between where the stage was and where this track begins.
                double weight = 1 - step.Time / Blend;
                // The invariant culture keeps a decimal point in the expression text on every
                // locale.
                animation.InsertExpressionKeyFrame(at, string.Create(CultureInfo.InvariantCulture,
                    $"Vector3({step.Center.X:0.###},{step.Center.Y:0.###},0) + (this.StartingValue - Vector3({first.X:0.###},{first.Y:0.###},0)) * {weight:0.####}"),
                    linear);
            }
            else
            {
                animation.InsertKeyFrame(at, Vector(step.Center), linear);
            }
        }
        // If the steps end before the duration, a last keyframe holds the final centre.
        if (track.Steps[^1].Time < duration)
        {
            animation.InsertKeyFrame(1, Vector(track.Steps[^1].Center), linear);
        }
        animation.Duration = TimeSpan.FromSeconds(duration);
        return animation;
    }

    void StartFrames()
    {
        double hz = DockedOrbNative.Timing() is { Hz: > 0 } timing ? timing.Hz : 0;
        AppLog.Write(string.Create(CultureInfo.InvariantCulture,
            $"[island] docked orb frames source=window preferred={Math.Round(hz, MidpointRounding.AwayFromZero):0}"));
        AppLog.Write(string.Create(CultureInfo.InvariantCulture,
            $"[island] docked orb frames windows driver=composition dwm_hz={hz:0.##}"));
    }

    void StopFrames() => EndMeasure();

    /// <summary>Keeps the slowest track build of the measured span.</summary>
    void NoteBuild(double ms) => _buildWorst = Math.Max(_buildWorst, ms);

    void BeginMeasure()
    {
        // Only one span is measured at a time. Further plays join the one running.
        if (_measuring)
        {
            return;
        }
        _measuring = true;
        _measureKind = ReduceMotion ? DockedOrbPacing.Kind.Settle : DockedOrbPacing.Kind.Answer;
        _measureStart = Now;
        _dwmStart = DockedOrbNative.Timing();
        _ticks.Clear();
        _passes.Clear();
        _lastRendering = double.NaN;
        CompositionTarget.Rendering += OnMeasuredFrame;
        _root.LayoutUpdated += OnLayoutPass;
    }

    void EndMeasure()
    {
        if (!_measuring)
        {
            return;
        }
        _measuring = false;
        CompositionTarget.Rendering -= OnMeasuredFrame;
        _root.LayoutUpdated -= OnLayoutPass;
        Report();
    }

    void OnMeasuredFrame(object? sender, object e)
    {
        double now = Now;
        double rendering = ((RenderingEventArgs)e).RenderingTime.TotalSeconds;
        if (rendering == _lastRendering)
        {
            // A tick that repeats a rendering time already read is the same frame again.
            return;
        }
        _lastRendering = rendering;
        // Past KeptTicks, further ticks are dropped, but the span still ends on time.
        if (_ticks.Count < KeptTicks)
        {
            _ticks.Add((rendering, now, Now - now));
        }

        if (now - _measureStart < ReportEvery)
        {
            return;
        }
        Report();

        // Clearing the flag and unsubscribing first lets BeginMeasure start the next span without
        // returning early or adding the handlers twice.
        _measuring = false;
        CompositionTarget.Rendering -= OnMeasuredFrame;
        _root.LayoutUpdated -= OnLayoutPass;
        BeginMeasure();
    }

    void OnLayoutPass(object? sender, object e) => _passes.Add(Now);

    /// <summary>
    /// Reports the measured span's frame clock and layout passes, and the slowest track build in it.
    /// </summary>
    void Report()
    {
        double duration = Now - _measureStart;
        DockedOrbDwmSample? dwmEnd = DockedOrbNative.Timing();
        double worstBuild = _buildWorst;
        // The slowest build is reset even when no ticks were read, so it never leaks into the next
        // span.
        _buildWorst = 0;
        if (_ticks.Count == 0)
        {
            return;
        }

        DockedOrbDwmSpan? dwm = _dwmStart is { } dwmStart && dwmEnd is { } dwmStop
            ? DockedOrbDwmSample.Between(dwmStart, dwmStop, duration)
            : null;
        // DWM's refresh rate when it has one, otherwise the median gap between the frames read.
        double interval = dwm is { Hz: > 0 } measured ? 1 / measured.Hz : MedianInterval();
        double? vblank = dwm is { Frozen: false } && dwmEnd is { VBlank: > 0 } known
            ? (double)known.VBlank / Stopwatch.Frequency
            : null;

        double[] lateness = DockedOrbLateness.Of(
            _ticks.Select(tick => (tick.Rendering, tick.At)).ToList(), vblank, dwmEnd?.Period ?? 0);
        // The median gap between the clock read and the rendering time shifts the layout passes
        // onto the rendering clock.
        double offset = _ticks.Select(tick => tick.At - tick.Rendering).Order().ElementAt(_ticks.Count / 2);
        DockedOrbPacing pacing = new();
        pacing.Begin(_measureKind, DockedOrbPacing.Source.Dwm);
        List<double> passes = _passes.Select(pass => pass - offset).Order().ToList();
        int nextPass = 0;
        for (int index = 0; index < _ticks.Count; index++)
        {
            (double rendering, _, double read) = _ticks[index];
            // Passes are fed in time order, each before the first frame at or after it.
            while (nextPass < passes.Count && passes[nextPass] <= rendering)
            {
                pacing.NotePass(passes[nextPass++]);
            }
            pacing.Frame(rendering, interval, rendering + lateness[index], read);
        }
        while (nextPass < passes.Count)
        {
            pacing.NotePass(passes[nextPass++]);
        }

        DockedOrbPacing.Report? report = pacing.End();
        if (report is null)
        {
            return;
        }
        AppLog.Write("[island] " + DockedOrbGlideLine.Format(report, dwm));
        AppLog.Write("[island] " + DockedOrbGlideLine.FormatWindows(report, dwm, worstBuild));
    }

    double MedianInterval()
    {
        List<double> gaps = _ticks.Zip(_ticks.Skip(1), (a, b) => b.Rendering - a.Rendering)
            .Where(gap => gap > 0).Order().ToList();
        // With fewer than two distinct rendering times, 60 Hz is assumed.
        return gaps.Count == 0 ? 1d / 60 : gaps[gaps.Count / 2];
    }

    /// <summary>Plays the track's fades on the stage's opacity, each starting from wherever the
    /// opacity was left.</summary>
    void StartFades(DockedOrbTrack track)
    {
        ScalarKeyFrameAnimation animation = _compositor.CreateScalarKeyFrameAnimation();
        LinearEasingFunction linear = _compositor.CreateLinearEasingFunction();
        CubicBezierEasingFunction out_ = EaseOut();
        double duration = track.Duration;
        // From wherever the fade was left rather than from 1, so a second crossing never snaps.
        animation.InsertExpressionKeyFrame(0, "this.StartingValue", linear);
        float? held = null;
        foreach (DockedOrbTrack.Fade fade in track.Fades)
        {
            float at = (float)(fade.Time / duration);
            // A fade starting at 0 begins from the starting value. A later one first holds the
            // previous level until its own start.
            if (at > 0)
            {
                if (held is { } value)
                {
                    animation.InsertKeyFrame(at, value, linear);
                }
                else
                {
                    animation.InsertExpressionKeyFrame(at, "this.StartingValue", linear);
                }
            }
            animation.InsertKeyFrame((float)Math.Min(1, (fade.Time + fade.Duration) / duration),
                (float)fade.Opacity, out_);
            held = (float)fade.Opacity;
        }
        if (held is { } tail)
        {
            animation.InsertKeyFrame(1, tail, linear);
        }
        animation.Duration = TimeSpan.FromSeconds(duration);
        _stageVisual.StartAnimation("Opacity", animation);
        // The stage counts as faded when the track leaves it below full opacity. The next play or
        // rest brings it back.
        _stageFaded = held is { } h && h < 1;
    }

    /// <summary>Brings the stage back to full opacity.</summary>
    void FadeStageIn()
    {
        ScalarKeyFrameAnimation animation = _compositor.CreateScalarKeyFrameAnimation();
        animation.InsertKeyFrame(1, 1, EaseOut());
        animation.Duration = TimeSpan.FromSeconds(0.15);
        _stageVisual.StartAnimation("Opacity", animation);
        _stageFaded = false;
    }

    void Landed()
    {
        DockedOrbTrack? finished = _track;
        if (finished is null)
        {
            return;
        }
        _track = null;
        _glide = finished.Final;
        IReadOnlyList<DockedOrbTrack.Step> path = finished.Steps;
        _center = path[^1].Center;
        _carried = null;
        // Only landing a flight asks for a sample, because only a flight was keeping sampling off.
        bool fresh = _landing;
        _landing = false;
        Rested();
        if (fresh)
        {
            LookBehind();
        }
        if (!finished.Settles)
        {
            // The track did not settle: take the new place from here.
            Retarget();
        }
    }

    void Rested()
    {
        // An orb asleep at home rests where it landed.
        if (_place == DockedOrbPlace.Home && _glide.Asleep)
        {
            SetRest(_center);
        }
        ApplyRegion();
        if (_track is null)
        {
            EndMeasure(); // Whatever ride ran is over.
        }
    }

    void StopTrack()
    {
        // Bumping the id makes a pending batch completion and sweep follow-up of the stopped track
        // do nothing.
        _trackId++;
        _track = null;
        _carried = null;
        _landing = false;
        _stageVisual.StopAnimation("Translation");
        _stageVisual.StopAnimation("Opacity");
        _stageVisual.Opacity = 1;
        _stageFaded = false;
    }

    void SetStage(IslandPoint center)
    {
        // A running Translation animation would override the value set next, so it is stopped
        // first.
        _stageVisual.StopAnimation("Translation");
        _stageVisual.Properties.InsertVector3("Translation", Vector(center));
    }

    /// <summary>Moves the resting centre, and with it the pieces placed around it.</summary>
    void SetRest(IslandPoint point)
    {
        IslandPoint rest = OnPixels(point);
        // The rest centre is snapped to pixels. An unchanged centre moves nothing and raises no
        // event.
        if (rest == _restCenter)
        {
            return;
        }
        // The arc, the card's opening and held regions move by the same delta, so they stay with
        // the orb.
        double dx = rest.X - _restCenter.X;
        double dy = rest.Y - _restCenter.Y;
        _restCenter = rest;
        if (_arcExtent is { } arc)
        {
            _arcExtent = arc.Offset(dx, dy);
        }
        if (_cardOpening is { } opening)
        {
            _cardOpening = opening.Offset(dx, dy);
        }
        for (int index = 0; index < _held.Count; index++)
        {
            _held[index] = (_held[index].Rect.Offset(dx, dy), _held[index].Until);
        }
        // The content shifts opposite to the rest centre, so pieces placed in window coordinates
        // line up while the stage sits at rest.
        _contentVisual.Properties.InsertVector3("Translation", new Vector3(-(float)rest.X, -(float)rest.Y, 0));
        RestCenterChanged?.Invoke();
    }

    static Vector3 Vector(IslandPoint point) => new((float)point.X, (float)point.Y, 0);

    CubicBezierEasingFunction EaseOut() =>
        _compositor.CreateCubicBezierEasingFunction(new Vector2(0, 0), new Vector2(0.58f, 1));
}
