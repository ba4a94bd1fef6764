using Cortex.App.Theme;
using Cortex.Core.Appearance.Orb;
using Microsoft.UI.Composition;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    /// <summary>The gap between the level readings the orb draws.</summary>
    public TimeSpan LevelReadingGap { get => _orb.LevelReadingGap; set => _orb.LevelReadingGap = value; }

    public void SetLiveMode(DockedOrbLiveMode mode)
    {
        _orb.Glow = mode.Glow;
        bool lit = mode.LitAtRest;
        // Dictating, or a live call that is not a meeting recording, grows the orb to its live size.
        bool live = mode.Dictating || (mode.CallLive && !mode.MeetingRecording);
        // Being lit changes the region's radius, so the region is recut.
        if (lit != _litAtRest)
        {
            _litAtRest = lit;
            _orb.LitAtRest = lit;
            ApplyRegion();
        }
        if (live == _live)
        {
            return;
        }
        _live = live;
        // The orb is resized before the retarget, so the new track is built for the new size.
        SizeOrb();
        Retarget(); // The place fits the new size.
        LookBehind();
    }

    public void SetActivity(OrbActivity activity)
    {
        if (activity == _activity)
        {
            return;
        }
        bool wasLit = Lit;
        _activity = activity;
        _orb.Activity = activity;
        // The region is recut only when the lit state actually flips.
        if (Lit != wasLit)
        {
            ApplyRegion();
        }
    }

    public void SetLevel(double level) => _orb.Level = level;

    // ----- the work ring --------------------------------------------------------------------

    public void SetWork(DockedOrbWork.Ring ring)
    {
        _work = ring;
        // The ring only turns for attention, and not at all with reduced motion.
        _ring.Show(
            ring != DockedOrbWork.Ring.None,
            ring == DockedOrbWork.Ring.Attention && !ReduceMotion,
            OrbSize / 2 + 3);
    }

    public void SetBloom(int count)
    {
        if (count == _orb.Bloom)
        {
            return;
        }
        // The region grows before the bloom is drawn, so the larger bloom is not clipped.
        GrowForBloom();
        _orb.Bloom = count;
    }

    public void SetAttention(bool attention)
    {
        if (attention && !_orb.Attention) // Growing an already-grown orb would only restate the same size.
        {
            GrowForBloom();
        }
        _orb.Attention = attention;
    }

    /// <summary>Muting dims the orb instead of hiding it.</summary>
    bool _muted;
    static readonly TimeSpan MuteFade = TimeSpan.FromSeconds(0.45);
    public void SetMuted(bool muted)
    {
        if (muted == _muted)
        {
            return;
        }
        _muted = muted;
        var animation = _compositor.CreateScalarKeyFrameAnimation();
        // Muting eases the orb to 70% opacity; unmuting eases it back to full.
        animation.InsertKeyFrame(1, muted ? 0.7f : 1f, _compositor.CreateCubicBezierEasingFunction(
            new System.Numerics.Vector2(0.42f, 0), new System.Numerics.Vector2(0.58f, 1)));
        animation.Duration = MuteFade;
        _orbVisual.StartAnimation("Opacity", animation);
    }
}
