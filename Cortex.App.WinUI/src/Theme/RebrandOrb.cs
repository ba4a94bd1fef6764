using System.Diagnostics;
using System.Numerics;
using Cortex.App.Theme;
using Cortex.Core.Appearance.Orb;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Effects;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Media;
using Color = Windows.UI.Color;
using Colors = Microsoft.UI.Colors;
using Rect = Windows.Foundation.Rect;

namespace Cortex.App.Theme;

/// <summary>
/// The rebrand logo: a lattice of beads around a central point of light. Dots draw as circles and
/// pills as rounded bars; the lattice lifts on hover, dips on press and breathes at rest. The quartz
/// tone draws a disc under the beads, the bare tone a halo, a ground shadow and an optional bloom.
/// </summary>
public sealed partial class RebrandOrb : UserControl
{
    public static readonly DependencyProperty ToneProperty =
        Register(nameof(Tone), RebrandOrbTone.Quartz);

    public static readonly DependencyProperty ActivityProperty =
        Register(nameof(Activity), OrbActivity.Awake);

    /// <summary>
    /// NaN means no reading. The paint passes it to the lattice as null.
    /// </summary>
    public static readonly DependencyProperty LevelProperty =
        Register(nameof(Level), double.NaN, wakes: false);

    public static readonly DependencyProperty IsArmedProperty =
        Register(nameof(IsArmed), false);

    public static readonly DependencyProperty IsPressedProperty =
        Register(nameof(IsPressed), false);

    public static readonly DependencyProperty BreathesAtRestProperty =
        Register(nameof(BreathesAtRest), false);

    public static readonly DependencyProperty EntranceProperty =
        Register(nameof(Entrance), false, wakes: false);

    /// <summary>
    /// The hue the beads draw in outside the bare tone. Ink carries only the hue: opacity stays
    /// the field's own. Defaults to white.
    /// </summary>
    public static readonly DependencyProperty InkProperty =
        Register(nameof(Ink), Colors.White);

    private static readonly Color Quartz = Color.FromArgb(0xFF, 0xE0, 0x42, 0xFF);
    private static readonly Color OffWhite = Color.FromArgb(0xFF, 0xFC, 0xFA, 0xF8);

    private const int BreathKeyframes = 60;
    private const double BreathFastest = 1.0 / 12;
    private const double BreathSlowest = 1.0 / 2;
    private const double BarePill = 0.9;
    private const double BareDot = 0.5;
    private const double BareReadyPill = 1.0;
    private const double BareReadyDot = 0.62;
    private const double BareHoverLight = 0.5;
    private const double BareBeadFloor = 1.8;
    private const double BareLatticeScale = 1.8181818181818181;
    private const double LightHaloBoost = 0.8;
    private const double HaloPeak = 0.75;
    private const double BloomReach = 1.0;
    private const double BloomSpreadFrom = 0.6;
    private const double BloomSpreadTo = 1.1;
    private const float BloomRise = 0.24444444f;
    private static readonly double RestAlpha = OrbLattice.AlphaAtBloom(0.62);

    private readonly CompositionCanvas canvas = new();
    private readonly BreathRing[] breathRings = new BreathRing[OrbLattice.Rings.Count];
    private readonly DispatcherQueueTimer breathTimer;
    private OrbFrame breathFrame;
    private double breathTilt;
    private OrbLattice? built;
    private TimeSpan levelReadingGap;
    private double lastTick = double.NaN;
    private TimeSpan lastRenderingTime = TimeSpan.MinValue;
    private TimeSpan lastDrawnTime = TimeSpan.MinValue;
    private bool onRendering;
    private bool settled;
    private bool energySaver;
    private bool watchingEnergySaver;
    private BreathEpoch? breathEpoch;
    private OrbSpring rise;
    private OrbPose[]? resting;
    private OrbFrame restingFrame;

    public RebrandOrb()
    {
        IsTabStop = false;
        IsHitTestVisible = false;
        Content = canvas;
        canvas.Draw += (_, ds) => Paint(ds);
        breathTimer = Cortex.App.Shared.LoadedTimer.Create(this, OnBreathTick);
        Loaded += (_, _) => { Wake(); };
        Unloaded += (_, _) => { Detach(); };
        SizeChanged += (_, _) =>
        {
            // The canvas overhangs the control by the bleed, so the halo and glow can draw past
            // the box the control reports to layout.
            canvas.Margin = new Thickness(-Bleed);
            Wake();
        };
    }

    /// <summary>How far the canvas draws beyond the box the control reports to layout.</summary>
    private double Bleed => Math.Max(ActualWidth, ActualHeight);

    /// <summary>The surface treatment the mark draws with: the quartz disc, or the bare lattice.</summary>
    public RebrandOrbTone Tone
    {
        get => (RebrandOrbTone)GetValue(ToneProperty);
        set => SetValue(ToneProperty, value);
    }

    public OrbActivity Activity
    {
        get => (OrbActivity)GetValue(ActivityProperty);
        set => SetValue(ActivityProperty, value);
    }

    public double Level
    {
        get => (double)GetValue(LevelProperty);
        set => SetValue(LevelProperty, value);
    }

    public bool IsArmed
    {
        get => (bool)GetValue(IsArmedProperty);
        set => SetValue(IsArmedProperty, value);
    }

    /// <summary>Primary button down on the mark: the lattice dips instead of lifting.</summary>
    public bool IsPressed
    {
        get => (bool)GetValue(IsPressedProperty);
        set => SetValue(IsPressedProperty, value);
    }

    /// <summary>
    /// Whether the field keeps breathing once it is otherwise at rest. Suspended while battery
    /// saver is on and for the bare tone.
    /// </summary>
    public bool BreathesAtRest
    {
        get => (bool)GetValue(BreathesAtRestProperty);
        set => SetValue(BreathesAtRestProperty, value);
    }

    /// <summary>
    /// Whether the lattice starts from its entrance assembly. Read when the lattice is first built.
    /// </summary>
    public bool Entrance
    {
        get => (bool)GetValue(EntranceProperty);
        set => SetValue(EntranceProperty, value);
    }

    public Color Ink
    {
        get => (Color)GetValue(InkProperty);
        set => SetValue(InkProperty, value);
    }

    /// <summary>How long a level reading is on screen before the field stops.</summary>
    public TimeSpan LevelReadingGap
    {
        get => levelReadingGap;
        set
        {
            levelReadingGap = value;
            if (built != null) built.ReadingGap = value.TotalSeconds;
        }
    }

    /// <summary>
    /// Activity, reduced motion and Entrance are read only when the lattice is first built. A later
    /// Entrance change does not rebuild it, which is why Entrance does not wake.
    /// </summary>
    private OrbLattice Lattice => built ??= new OrbLattice(Activity, ReduceMotion, Entrance)
    {
        ReadingGap = levelReadingGap.TotalSeconds,
    };

    /// <summary>
    /// By default a change wakes the control. Level opts out because every advancing paint reads
    /// it, and Entrance because only the first build reads it.
    /// </summary>
    private static DependencyProperty Register<T>(string name, T fallback, bool wakes = true) =>
        DependencyProperty.Register(name, typeof(T), typeof(RebrandOrb),
            new PropertyMetadata(fallback,
                wakes ? (d, _) => ((RebrandOrb)d).Wake() : null));

    private static bool ReduceMotion => OrbMotionSetting.ReduceMotion;

    /// <summary>
    /// Monotonic seconds, unaffected by wall-clock changes.
    /// </summary>
    private static double Now => (double)Stopwatch.GetTimestamp() / Stopwatch.Frequency;

    /// <summary>
    /// Press wins over hover.
    /// </summary>
    private OrbPointer Pointer => IsPressed ? OrbPointer.Down : IsArmed ? OrbPointer.Over : OrbPointer.Away;

    private double RiseTarget =>
        ReduceMotion ? 0 : Pointer == OrbPointer.Over ? 1 : Pointer == OrbPointer.Down ? -1 : 0;

    private bool Breathes => BreathesAtRest && !energySaver && !Bare;

    private double PixelScale => XamlRoot?.RasterizationScale ?? 1;

    private OrbClock Clock => new(
        !IsLoaded || Visibility != Visibility.Visible, true, settled, Calm);

    private void Detach()
    {
        // Unloading drops the battery saver handler and reconciles the clock with the unloaded
        // state, which stops frame work.
        WatchEnergySaver(false);
        UpdateClock();
    }

    /// <summary>
    /// Subscribes to battery saver changes; the event arrives off the UI thread, so the handler
    /// moves back onto this control's dispatcher before touching element state.
    /// </summary>
    private void WatchEnergySaver(bool watch)
    {
        // Repeated calls with the same value do nothing, so the handler is never attached twice.
        if (watch == watchingEnergySaver) return;
        watchingEnergySaver = watch;
        try
        {
            if (watch)
            {
                global::Windows.System.Power.PowerManager.EnergySaverStatusChanged += OnEnergySaverChanged;
                energySaver = ReadEnergySaver();
            }
            else
            {
                global::Windows.System.Power.PowerManager.EnergySaverStatusChanged -= OnEnergySaverChanged;
            }
        }
        catch (Exception)
        {
            energySaver = false;
        }
    }

    private static bool ReadEnergySaver()
    {
        try
        {
            // Where the power API is unavailable the call throws, which reads as off.
            return global::Windows.System.Power.PowerManager.EnergySaverStatus
                   == global::Windows.System.Power.EnergySaverStatus.On;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private void OnEnergySaverChanged(object? sender, object e)
    {
        var on = ReadEnergySaver();
        // The status is read on the raising thread. The comparison and the Wake run on the UI
        // thread.
        DispatcherQueue.TryEnqueue(() =>
        {
            if (energySaver == on) return;
            energySaver = on;
            Wake();
        });
    }

    /// <summary>
    /// Reacts to any change of input: hands a keyframed breath back to the lattice, clears the
    /// settled state, reconciles the clock and repaints.
    /// </summary>
    private void Wake()
    {
        MountBloom();
        // Battery saver only matters while the mark is loaded and breathing at rest.
        WatchEnergySaver(IsLoaded && BreathesAtRest);
        // A held keyframed breath goes back to the lattice at the phase it had reached, so the
        // live breath continues without a jump. The rings are cleared so the next hand-off
        // rebuilds them.
        if (breathEpoch is { } held)
        {
            var now = Now;
            Lattice.ResumeRestBreath(held.Phase(now), now);
            breathEpoch = null;
            StopBreath();
        }
        settled = false;
        UpdateClock();
        Draw(advance: false);
    }

    private bool RiseSettled => rise.IsAt(RiseTarget);

    /// <summary>
    /// Reconciles the rendering subscription and the breath timer with the clock, so a mark at
    /// rest stops spending frames.
    /// </summary>
    private void UpdateClock()
    {
        var clock = Clock;
        // The Rendering handler is added or removed only on a change, so it is never subscribed
        // twice.
        if (clock.DrivesTimeline != onRendering)
        {
            onRendering = clock.DrivesTimeline;
            if (onRendering)
            {
                // A new timeline: no frame from the previous one has a gap to compare against.
                lastRenderingTime = TimeSpan.MinValue;
                lastDrawnTime = TimeSpan.MinValue;
                Microsoft.UI.Xaml.Media.CompositionTarget.Rendering += OnRendering;
            }
            else
            {
                Microsoft.UI.Xaml.Media.CompositionTarget.Rendering -= OnRendering;
            }
        }
        // While the clock is stopped or calm, the lattice holds its time and lastTick goes back to
        // NaN. The next advancing paint then steps 1/60 s instead of the whole pause.
        if (!clock.Runs || Calm)
        {
            // Not ticking: the last recorded frame belongs to a timeline that is no longer running.
            Lattice.HoldClock();
            lastTick = double.NaN;
        }
        if (breathEpoch is { } playing)
        {
            var orbit = Now;
            if (clock.PlaysBreath) playing.Play(orbit);
            else playing.Hold(orbit);
            breathEpoch = playing;
            ShowBreath(playing, clock.PlaysBreath);
        }
    }

    /// <summary>
    /// The per-frame step, throttled to three quarters of the draw interval (the explicit
    /// <see cref="DrawInterval"/>, or one derived from the drawn size).
    /// </summary>
    private void OnRendering(object? sender, object e)
    {
        var rendering = ((RenderingEventArgs)e).RenderingTime;
        if (rendering == lastRenderingTime) return;   // The same frame raised twice.
        lastRenderingTime = rendering;
        // Frames are paced at three quarters of the interval, so one that lands a little early
        // still draws. With a 1/30 s interval the floor is 25 ms: at 60 Hz a frame 16.7 ms after
        // the last draw is skipped and the one at 33.3 ms draws, giving about 30 draws a second.
        var minimum = TimeSpan.FromSeconds((DrawInterval?.TotalSeconds ?? OrbClock.TimelineInterval(Math.Min(ActualWidth, ActualHeight))) * 0.75);
        if (lastDrawnTime != TimeSpan.MinValue && rendering - lastDrawnTime < minimum) return;
        lastDrawnTime = rendering;
        Tick();
    }

    private void Tick()
    {
        Draw(advance: true);
        // Settling needs the lattice, the rise spring and the bare light and box all at rest. The
        // still frame is drawn, and then UpdateClock drops the frame loop because settled is now
        // set.
        if (Lattice.IsSettled && RiseSettled && BareSettled)
        {
            if (!ReduceMotion) Lattice.ComeToRest();
            settled = true;
            Draw(advance: false);
            UpdateClock();
        }
        else if (Lattice.IsOnlyBreathing && RiseSettled)
        {
            // Only the breath is still moving: hand it to the keyframed play so the frame loop can stop.
            HandBreathToKeyframes();
        }
    }

    /// <summary>
    /// Swaps the breathing from the lattice's live arcs to the keyframe play at the current phase,
    /// then lets the rendering timeline stop.
    /// </summary>
    private void HandBreathToKeyframes()
    {
        // The lattice rests and the phase is read at the same instant, so the keyframes take over
        // where the live breath left off. The epoch must exist before UpdateClock, which schedules
        // the breath timer only for an existing epoch, and before Draw, so the paint takes the
        // keyframe path.
        Lattice.ComeToRest();
        var clock = Now;
        breathEpoch = new BreathEpoch(Lattice.RestBreathPhase(clock), clock);
        UpdateClock();
        Draw(advance: false);
    }

    /// <summary>Feeds the lattice what it reads from this element before each paint.</summary>
    private void Feed()
    {
        var lattice = Lattice;
        if (lattice.Reduced != ReduceMotion) lattice.Reduced = ReduceMotion;
        lattice.Activity = Activity;
        lattice.Armed = IsArmed || IsPressed;
        lattice.Breathes = Breathes;
    }

    private void Draw(bool advance)
    {
        // Requests made before the next paint merge here, so a later non-advancing Draw never
        // cancels an advancing one.
        advanceNext |= advance;
        canvas.Invalidate();
    }

    private bool advanceNext;

    private void Paint(CanvasDrawingSession ds)
    {
        // The flag is consumed before the size check, so a zero-size paint also drops the pending
        // advance.
        var advance = advanceNext;
        advanceNext = false;
        var width = ActualWidth;
        var height = ActualHeight;
        if (width <= 0 || height <= 0) return;
        // The canvas overhangs the control by the bleed; shift back so the control's box is the origin.
        ds.Transform = Matrix3x2.CreateTranslation((float)Bleed, (float)Bleed);
        var clock = Now;
        // A paint that does not advance gets dt 0. The first advancing paint after the clock was
        // held has no previous tick, so it assumes 1/60 s. A stall is capped at 0.25 s, so springs
        // never jump by the whole pause.
        var dt = !advance ? 0 : double.IsNaN(lastTick) ? 1.0 / 60 : Math.Min(0.25, clock - lastTick);
        var box = Bare ? BareBox(Math.Min(width, height), dt) : Math.Min(width, height);
        var quartz = Tone == RebrandOrbTone.Quartz;
        var frame = Bare ? new OrbFrame(width / 2, height / 2, box * BareLatticeScale) : Frame(width, height, box, quartz);
        // While an epoch exists the paint goes straight to the keyframes. Feed and the lattice
        // step are skipped, so lattice state stays as it was at the hand-off.
        if (breathEpoch is { } epoch)
        {
            PaintBreath(ds, frame, box, quartz, epoch.Phase(clock));
            return;
        }
        Feed();
        var lattice = Lattice;
        OrbPose[] poses;
        if (advance)
        {
            rise.Step(RiseTarget, Pointer, dt);
            lastTick = clock;
            double? level = double.IsNaN(Level) ? null : Level;
            poses = lattice.Advance(clock, level, frame);
        }
        else
        {
            poses = lattice.Step(0, frame);
        }
        if (ReduceMotion)
        {
            // Without motion there is no transition: the still frame is the resting field.
            rise = default;
            poses = RestingPoses(frame);
        }
        var value = rise.Value;
        // The same factor as PaintDisc, so beads and disc grow together: rise 1 gives 1.06 and
        // rise -1 gives 0.95. Keep the two in step.
        var lift = 1 + value * (value > 0 ? 0.06 : 0.05);
        var fills = Fills(quartz, lattice.Readiness);
        var still = ReduceMotion ? StillBrightness(Activity) : 1.0;
        var tilt = ReduceMotion ? null : (double?)lattice.Time;
        if (Bare)
        {
            PaintBare(ds, poses, frame, box, lift, still, tilt);
            return;
        }
        var cx = frame.Cx;
        var cy = frame.Cy;
        // The quartz disc is drawn first and the beads are clipped to it.
        CanvasActiveLayer? clip = null;
        if (quartz)
        {
            var radius = PaintDisc(ds, frame, box, value);
            // The layer stays open until it is disposed after the bead loop, so every bead drawn
            // in between is clipped to the lifted disc.
            clip = ds.CreateLayer(1, CanvasGeometry.CreateCircle(ds, (float)cx, (float)cy, (float)radius));
        }
        foreach (var pose in poses)
        {
            // The fade is measured on the unlifted pose against the unlifted radius. Beads and
            // disc then scale by the same lift, so the fade stays on the disc edge.
            var opacity = BeadOpacity(quartz ? WithinDisc(pose, frame, box / 2) : pose, fills, still);
            if (pose.Size <= 0 || opacity <= 0) continue;
            var fill = White(opacity);
            var x = cx + (pose.X - cx) * lift;
            var y = cy + (pose.Y - cy) * lift;
            var size = pose.Size * lift;
            if (pose.Shape == OrbShape.Dot)
            {
                ds.FillCircle((float)x, (float)y, (float)(size / 2), fill);
            }
            else
            {
                ds.FillRoundedRectangle(PillRect(x, y, size, pose.Seed, tilt), (float)(size / 2), (float)(size / 2), fill);
            }
        }
        clip?.Dispose();
    }

    /// <summary>
    /// Draws the quartz disc: a drop shadow that follows the lift, a vertical quartz-to-off-white
    /// fill and a one-pixel white rim. Returns the disc radius.
    /// </summary>
    private double PaintDisc(CanvasDrawingSession ds, OrbFrame frame, double box, double lift)
    {
        var scale = 1 + lift * (lift > 0 ? 0.06 : 0.05);
        var radius = box / 2 * scale;
        var shadow = OrbShadow.For(lift);
        var reach = shadow.Reach * box * scale;
        var shadowCentre = new Vector2((float)frame.Cx, (float)(frame.Cy + shadow.Y * box * scale));
        using (var shadowBrush = new CanvasRadialGradientBrush(ds,
                   shadow.Stops.Select(stop => new CanvasGradientStop { Position = stop.Item1, Color = stop.Item2 }).ToArray())
               {
                   Center = shadowCentre,
                   RadiusX = (float)reach,
                   RadiusY = (float)reach,
               })
        {
            ds.FillCircle(shadowCentre, (float)reach, shadowBrush);
        }
        var centre = new Vector2((float)frame.Cx, (float)frame.Cy);
        // The top 55% of the disc is solid quartz, which then grades to off-white at the bottom
        // edge.
        using var fill = new CanvasLinearGradientBrush(ds, [
            new() { Position = 0, Color = Quartz },
            new() { Position = 0.55f, Color = Quartz },
            new() { Position = 1, Color = OffWhite },
        ])
        {
            StartPoint = new Vector2(centre.X, (float)(frame.Cy - radius)),
            EndPoint = new Vector2(centre.X, (float)(frame.Cy + radius)),
        };
        ds.FillCircle(centre, (float)radius, fill);
        // 1/PixelScale DIP is one device pixel; at scale 1.5 the rim is 0.667 DIP.
        ds.DrawCircle(centre, (float)radius, Colors.White, (float)(1 / PixelScale));
        return radius;
    }

    /// <summary>Paints the keyframed breath: each ring scaled and faded at the given phase.</summary>
    private void PaintBreath(CanvasDrawingSession ds, OrbFrame frame, double box, bool quartz, double phase)
    {
        // After StopBreath clears the rings, or when the frame changes, the rings are rebuilt
        // before drawing.
        if (breathRings[0] == null || breathFrame != frame)
        {
            // The tilt is frozen at build, so pills keep a fixed length while the keyframes play.
            BuildBreathRings(frame, box, quartz, Lattice.Time);
        }
        var cx = frame.Cx;
        var cy = frame.Cy;
        if (quartz)
        {
            PaintDisc(ds, frame, box, 0);
        }
        foreach (var ring in breathRings)
        {
            var scale = OrbLattice.RestBreath(ring.Scales, phase);
            var fill = White(Math.Clamp(OrbLattice.RestBreath(ring.Opacities, phase), 0, 1));
            foreach (var bead in ring.Beads)
            {
                var x = cx + (bead.X - cx) * scale;
                var y = cy + (bead.Y - cy) * scale;
                var size = bead.Size * scale;
                if (bead.Shape == OrbShape.Dot)
                {
                    ds.FillCircle((float)x, (float)y, (float)(size / 2), fill);
                }
                else
                {
                    ds.FillRoundedRectangle(PillRect(x, y, size, bead.Seed, breathTilt), (float)(size / 2), (float)(size / 2), fill);
                }
            }
        }
    }

    /// <summary>
    /// The resting bead set for the current frame, rebuilt only when the frame changes.
    /// </summary>
    private OrbPose[] RestingPoses(OrbFrame frame)
    {
        if (resting == null || restingFrame != frame)
        {
            resting = OrbLattice.RestingPoses(frame);
            restingFrame = frame;
        }
        return resting;
    }

    /// <summary>
    /// The brightness a still (reduced-motion) frame draws at for each activity; other activities
    /// keep full weight.
    /// </summary>
    private static double StillBrightness(OrbActivity activity) => activity switch
    {
        OrbActivity.Ready => 1.1,
        OrbActivity.LiftOff => 1.15,
        OrbActivity.Saturated => 1.25,
        _ => 1.0,
    };

    /// <summary>The accent hue the bare tone's halo and bloom draw in.</summary>
    public OrbGlow Glow
    {
        get => (OrbGlow)GetValue(GlowProperty);
        set => SetValue(GlowProperty, value);
    }

    /// <summary>
    /// Whether the surface under the mark is bright. The bare tone's light eases its ink and
    /// shadow toward the light-surface reading.
    /// </summary>
    public bool OnLight
    {
        get => (bool)GetValue(OnLightProperty);
        set => SetValue(OnLightProperty, value);
    }

    /// <summary>Whether the bare tone's light stays lit while the mark is at rest.</summary>
    public bool LitAtRest
    {
        get => (bool)GetValue(LitAtRestProperty);
        set => SetValue(LitAtRestProperty, value);
    }

    /// <summary>
    /// The box the bare tone eases its drawing toward; NaN or non-positive draws at the laid-out size.
    /// </summary>
    public double DrawnBox
    {
        get => (double)GetValue(DrawnBoxProperty);
        set => SetValue(DrawnBoxProperty, value);
    }

    /// <summary>
    /// Pointer parked on the mark: the bloom plays once on each change from false to true.
    /// </summary>
    public bool Attention
    {
        get => (bool)GetValue(AttentionProperty);
        set => SetValue(AttentionProperty, value);
    }

    public static readonly DependencyProperty GlowProperty =
        DependencyProperty.Register(nameof(Glow), typeof(OrbGlow), typeof(RebrandOrb),
            new PropertyMetadata(OrbGlow.White, (d, e) => ((RebrandOrb)d).OnGlowChanged((OrbGlow)e.NewValue)));

    public static readonly DependencyProperty OnLightProperty =
        Register(nameof(OnLight), false);

    public static readonly DependencyProperty LitAtRestProperty =
        Register(nameof(LitAtRest), false);

    public static readonly DependencyProperty DrawnBoxProperty =
        Register(nameof(DrawnBox), double.NaN);

    public static readonly DependencyProperty AttentionProperty =
        DependencyProperty.Register(nameof(Attention), typeof(bool), typeof(RebrandOrb),
            new PropertyMetadata(false, (d, e) =>
            {
                // Only a change from false to true plays the bloom.
                if ((bool)e.NewValue && !(bool)e.OldValue) ((RebrandOrb)d).PlayBloom();
            }));

    /// <summary>
    /// A counter the caller raises on each park: every change plays the bloom once, so repeated
    /// parks are never lost to change detection.
    /// </summary>
    public int Bloom
    {
        get => (int)GetValue(BloomProperty);
        set => SetValue(BloomProperty, value);
    }

    public static readonly DependencyProperty BloomProperty =
        DependencyProperty.Register(nameof(Bloom), typeof(int), typeof(RebrandOrb),
            new PropertyMetadata(0, (d, _) => ((RebrandOrb)d).PlayBloom()));

    /// <summary>
    /// Overrides the interval the rendering loop paces its frames by; null derives it from the
    /// drawn size.
    /// </summary>
    public TimeSpan? DrawInterval { get; set; }

    /// <summary>How long the bloom plays.</summary>
    private static readonly TimeSpan BloomFor = TimeSpan.FromSeconds(0.9);

    private bool Bare => Tone == RebrandOrbTone.Bare;

    /// <summary>The bare tone's light, created at the first bare frame.</summary>
    private BareLight? bareLight;

    /// <summary>The drawn box's ease toward the requested extent.</summary>
    private OrbBoxEase drawnBox;
    private CanvasDevice? haloDevice;

    /// <summary>The element the bloom's composition visual is hosted in, beneath the canvas.</summary>
    private Grid? bloomHost;

    /// <summary>
    /// For the bare tone, places a host for the bloom beneath the canvas, once.
    /// </summary>
    private void MountBloom()
    {
        // This runs only for the bare tone and at most once. Later tone changes leave the grid in
        // place.
        if (!Bare || bloomHost != null) return;
        bloomHost = new Grid { IsHitTestVisible = false };
        // An element can have only one parent, so the canvas leaves Content before it joins the
        // new grid.
        Content = null;
        Content = new Grid
        {
            IsHitTestVisible = false,
            Children = { bloomHost, canvas },
        };
    }
    private Cortex.Core.Appearance.Orb.BareLight Light => bareLight ??= new(Activity, OnLight, LitAtRest, Glow);
    private SpriteVisual? bloomVisual;
    private readonly Dictionary<OrbGlow, CanvasRadialGradientBrush> haloBrushes = [];

    private void OnGlowChanged(OrbGlow glow)
    {
        // If the light does not exist yet, its first build reads Glow directly.
        bareLight?.Aim(glow);
        Wake();
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so a non-bare tone always counts as settled. For the bare
    /// tone both the light (when it exists) and the box ease must be settled.
    /// </summary>
    private bool BareSettled => !Bare || (bareLight?.IsSettled ?? true) && drawnBox.IsSettled;

    /// <summary>
    /// The drawn box this frame: eases toward the requested box, never past the laid-out one.
    /// Reduce Motion snaps to the target.
    /// </summary>
    private double BareBox(double reported, double dt)
    {
        var target = DrawnBox;
        // A NaN or non-positive request leaves the ease untouched. Otherwise the target is capped
        // at the laid-out box.
        if (double.IsNaN(target) || target <= 0) return reported;
        drawnBox.Aim(Math.Min(target, reported), ReduceMotion);
        drawnBox.Step(dt);
        return drawnBox.Value;
    }

    /// <summary>
    /// The bare mark's bloom: a one-shot radial wash in the glow hue that springs outward from the
    /// centre and fades back out. Does nothing until the control is loaded.
    /// </summary>
    private void PlayBloom()
    {
        if (!Bare || !IsLoaded) return;
        MountBloom();
        // A failed mount cannot happen here because the bare case always creates a host, but the
        // guard keeps the compositor call off a null host.
        if (bloomHost == null) return;
        var compositor = ElementCompositionPreview.GetElementVisual(bloomHost).Compositor;
        if (bloomVisual == null)
        {
            bloomVisual = compositor.CreateSpriteVisual();
            bloomVisual.Opacity = 0;
            ElementCompositionPreview.SetElementChildVisual(bloomHost, bloomVisual);
        }
        // 75% tint in the core, about a third at the middle, transparent at the edge.
        var reach = (float)((drawnBox.Value > 0 ? drawnBox.Value : Math.Min(ActualWidth, ActualHeight)) * BloomReach);
        var hue = RebrandBrand.Of(Glow);
        var brush = compositor.CreateRadialGradientBrush();
        brush.ColorStops.Add(compositor.CreateColorGradientStop(0f, Color.FromArgb((byte)Math.Round(0.75 * 255), hue.R, hue.G, hue.B)));
        // The alpha at the middle stop is 0.3375 × 255 ≈ 86, against 191 at the core.
        brush.ColorStops.Add(compositor.CreateColorGradientStop(0.5f, Color.FromArgb((byte)Math.Round(0.3375 * 255), hue.R, hue.G, hue.B)));
        brush.ColorStops.Add(compositor.CreateColorGradientStop(1f, Color.FromArgb(0, hue.R, hue.G, hue.B)));
        bloomVisual.Brush = brush;
        // A square centred on the control, scaled about its middle so it springs outward from the dot.
        bloomVisual.Size = new Vector2(2 * reach, 2 * reach);
        // For a 40 × 40 control with reach 40, the visual is 80 × 80 at (-20, -20), with its scale
        // centre at its middle.
        bloomVisual.Offset = new Vector3(
            (float)(ActualWidth / 2) - reach, (float)(ActualHeight / 2) - reach, 0);
        bloomVisual.CenterPoint = new Vector3(reach, reach, 0);
        var rise = compositor.CreateCubicBezierEasingFunction(new Vector2(0, 0), new Vector2(0.58f, 1));
        var settle = compositor.CreateCubicBezierEasingFunction(new Vector2(0.42f, 0), new Vector2(0.58f, 1));
        var opacity = compositor.CreateScalarKeyFrameAnimation();
        opacity.InsertKeyFrame(0f, 0);
        // The peak arrives at 0.2444 × 0.9 s ≈ 0.22 s. The rest of the run fades back to 0.
        opacity.InsertKeyFrame(BloomRise, 1, rise);
        opacity.InsertKeyFrame(1f, 0, settle);
        opacity.Duration = BloomFor;
        bloomVisual.StartAnimation("Opacity", opacity);
        var reduced = ReduceMotion;
        var scale = compositor.CreateVector3KeyFrameAnimation();
        // Under reduced motion the scale holds at 1, but the opacity still plays.
        scale.InsertKeyFrame(0f, new Vector3(reduced ? 1f : (float)BloomSpreadFrom, reduced ? 1f : (float)BloomSpreadFrom, 1));
        scale.InsertKeyFrame(1f, new Vector3(reduced ? 1f : (float)BloomSpreadTo, reduced ? 1f : (float)BloomSpreadTo, 1), rise);
        scale.Duration = BloomFor;
        bloomVisual.StartAnimation("Scale", scale);
    }

    /// <summary>
    /// The bare tone's paint: the halo layers in the glow hues, then the beads in a grey ink drawn
    /// into a command list and composed over a soft downward shadow. The light's mix sets halo
    /// strength, bead weight and how far ink and shadow move toward the light-surface reading.
    /// </summary>
    private void PaintBare(CanvasDrawingSession ds, OrbPose[] poses, OrbFrame frame, double box, double scale, double still, double? tilt)
    {
        var light = Light;
        // Off the frame loop the light is settled instead of advanced, and it is told whether the
        // mark is hidden or unloaded.
        if (onRendering) light.Advance(Now, Activity, OnLight, LitAtRest);
        else light.Settle(Activity, OnLight, LitAtRest, !IsLoaded || Visibility != Visibility.Visible);
        var mix = light.Mix;

        var lattice = Lattice;
        var voice = ReduceMotion ? 0 : mix.Voice * lattice.Envelope;
        // The halo is capped at 1. For example, Halo 0.3, voice 0.2 and Light 1 give (0.5) × 1.8 =
        // 0.9.
        var halo = Math.Min(1, (mix.Halo + voice) * (1 + LightHaloBoost * mix.Light));
        // Readiness keeps the bead weight at no less than half its value.
        var beads = Math.Max(mix.Beads, lattice.Readiness * 0.5);

        var centre = new Vector2((float)frame.Cx, (float)frame.Cy);
        if (halo > 0.001)
        {
            // The reach runs from 0.55 box at no halo to 0.9 box at full halo. For a 40 DIP box
            // that is 22 to 36.
            var reach = (float)(box * (0.55 + 0.35 * halo));
            foreach (var glow in light.Fade.Layers)
            {
                if (glow.Weight <= 0) continue;
                // The cached brush is shared per hue, so its centre, radius and opacity must be
                // set before each fill.
                var pulse = HaloBrush(ds, glow.Glow);
                pulse.Center = centre;
                pulse.RadiusX = reach;
                pulse.RadiusY = reach;
                pulse.Opacity = (float)(HaloPeak * Math.Clamp(halo * glow.Weight, 0, 1));
                ds.FillCircle(centre, reach, pulse);
            }
        }

        var lit = lattice.Readiness;
        // The fills ease from (0.9, 0.5) at readiness 0 to (1.0, 0.62) at readiness 1.
        var fills = (BarePill + (BareReadyPill - BarePill) * lit, BareDot + (BareReadyDot - BareDot) * lit);
        // This ranges from 0.42 with unlit beads to 1 with fully lit beads.
        var litBrightness = 0.42 + 0.58 * beads;
        var beadInk = BareInk(beads, mix.Light);
        // The beads go into a command list so the same drawing serves as the shadow's source and
        // is then drawn again on top.
        using var cmd = new CanvasCommandList(ds);
        using (var beadsDs = cmd.CreateDrawingSession())
        {
            foreach (var pose in poses)
            {
                // A minimum bead size keeps the smallest beads legible.
                var drawn = pose.Size <= 0 ? pose : pose with { Size = Math.Max(pose.Size, BareBeadFloor) };
                var opacity = BeadOpacity(drawn, fills, still * litBrightness);
                if (drawn.Size <= 0 || opacity <= 0) continue;
                var fill = Color.FromArgb((byte)Math.Round(Math.Min(1, opacity) * 255), beadInk, beadInk, beadInk);
                var x = frame.Cx + (drawn.X - frame.Cx) * scale;
                var y = frame.Cy + (drawn.Y - frame.Cy) * scale;
                var size = drawn.Size * scale;
                if (drawn.Shape == OrbShape.Dot)
                    beadsDs.FillCircle((float)x, (float)y, (float)(size / 2), fill);
                else
                    beadsDs.FillRoundedRectangle(PillRect(x, y, size, drawn.Seed, tilt),
                        (float)(size / 2), (float)(size / 2), fill);
            }
        }
        // A soft shadow offset below the beads, weaker on a light surface.
        var shadowStrength = 0.55 * (1 - LightHaloBoost * Math.Clamp(mix.Light, 0, 1));
        using var composed = new ShadowEffect
        {
            Source = cmd,
            BlurAmount = (float)(box * 0.03 / 2),
            ShadowColor = Color.FromArgb((byte)Math.Round(shadowStrength * 255), 0, 0, 0),
        };
        // For a 40 DIP box the shadow has a blur of 0.6 and sits 0.48 DIP lower.
        ds.DrawImage(composed, 0, (float)(box * 0.012));
        ds.DrawImage(cmd);
    }

    /// <summary>
    /// The bare bead's grey level: bright on a dark surface, darker as the surface lightens, both
    /// rising with how lit the beads are.
    /// </summary>
    private static byte BareInk(double lit, double light)
    {
        // Ink levels: unlit on dark is 0.62 (158), lit on dark is 1 (255), unlit on light is 0.45
        // (115) and lit on light is 0.11 (28).
        var bright = 0.62 + 0.38 * lit;
        var shadow = 0.45 - 0.34 * lit;
        var ink = bright + (shadow - bright) * Math.Clamp(light, 0, 1);
        return (byte)Math.Round(Math.Clamp(ink, 0, 1) * 255);
    }

    /// <summary>
    /// The radial halo brush for a glow hue, cached per device: full hue at the centre, 45% at the
    /// middle, transparent at the edge. The caller sets its centre, radius and opacity.
    /// </summary>
    private CanvasRadialGradientBrush HaloBrush(CanvasDrawingSession ds, OrbGlow glow)
    {
        // Win2D brushes belong to a device. When the device changes, the cached brushes are
        // disposed and rebuilt on the new one.
        if (!ReferenceEquals(haloDevice, ds.Device))
        {
            foreach (var stale in haloBrushes.Values) stale.Dispose();
            haloBrushes.Clear();
            haloDevice = ds.Device;
        }
        if (haloBrushes.TryGetValue(glow, out var cached)) return cached;
        var hue = RebrandBrand.Of(glow);
        var brush = new CanvasRadialGradientBrush(ds, [
            new() { Position = 0, Color = hue },
            new() { Position = 0.5f, Color = Color.FromArgb((byte)Math.Round(0.45 * 255), hue.R, hue.G, hue.B) },
            new() { Position = 1, Color = Color.FromArgb(0, hue.R, hue.G, hue.B) },
        ]);
        haloBrushes[glow] = brush;
        return brush;
    }

    /// <summary>
    /// Builds the keyframe tables for the rest breath: per ring its beads, the scale and opacity at
    /// each keyframe, and how far out the ring reaches.
    /// </summary>
    private void BuildBreathRings(OrbFrame frame, double box, bool quartz, double tilt)
    {
        breathFrame = frame;
        breathTilt = tilt;
        var poses = RestingPoses(frame);
        // The keyframes are built at rest readiness 0.
        var fills = Fills(quartz, 0);
        for (int designRing = 0; designRing < breathRings.Length; designRing++)
        {
            var members = new List<OrbPose>();
            double reach = 0;
            foreach (var pose in poses)
            {
                if (pose.Ring != designRing || pose.Size <= 0) continue;
                var bead = quartz ? WithinDisc(pose, frame, box / 2) : pose;
                members.Add(bead);
                var dx = bead.X - frame.Cx;
                var dy = bead.Y - frame.Cy;
                // The reach adds 0.6 × size, half the longest pill length. NextBreathStep uses it
                // to turn a scale rate into pixel movement.
                reach = Math.Max(reach, Math.Sqrt(dx * dx + dy * dy) + bead.Size * 1.2 / 2);
            }
            var keyframes = OrbLattice.RestBreathKeyframes(designRing, BreathKeyframes);
            var scales = new double[keyframes.Length];
            var opacities = new double[keyframes.Length];
            for (int k = 0; k < keyframes.Length; k++)
            {
                scales[k] = 1 + 0.09 * keyframes[k];
                opacities[k] = members.Count > 0
                    ? BeadOpacity(members[0] with { Breath = keyframes[k] }, fills, 1)
                    : 0;
            }
            breathRings[designRing] = new BreathRing(members.ToArray(), scales, opacities, reach);
        }
    }

    /// <summary>
    /// Shows the epoch at its current phase and, when the breath plays, schedules the next step;
    /// otherwise stops the timer.
    /// </summary>
    private void ShowBreath(BreathEpoch epoch, bool plays)
    {
        Draw(advance: false);
        if (plays) Schedule(NextBreathStep(epoch.Phase(Now)));
        else breathTimer.Stop();
    }

    private void OnBreathTick()
    {
        // A tick that arrives after the epoch was handed back does nothing and schedules no more.
        if (breathEpoch is not { } epoch) return;
        Draw(advance: false);
        Schedule(NextBreathStep(epoch.Phase(Now)));
    }

    private void Schedule(double seconds)
    {
        breathTimer.Interval = TimeSpan.FromSeconds(seconds);
        breathTimer.Start();
    }

    /// <summary>
    /// The seconds until the breath has visibly changed: the time for any ring's edge to move
    /// 0.4 device pixels or its opacity four levels, never longer than half a second and never
    /// shorter than a twelfth.
    /// </summary>
    private double NextBreathStep(double phase)
    {
        // Before the rings exist, the next tick comes at the fastest step so the build happens
        // soon.
        if (breathRings[0] == null) return BreathFastest;
        var scale = PixelScale;
        var step = 0.5;
        foreach (var ring in breathRings)
        {
            // The rates are finite differences over 0.02 of phase. For example, reach 30 DIP at
            // scale 1.5 with a scale rate of 0.05 gives 0.4 / 2.25 ≈ 0.18 s. An opacity rate of
            // 0.1 gives 4/255/0.1 ≈ 0.16 s. The smaller value wins, but never below 1/12 s.
            var sizing = Math.Abs(OrbLattice.RestBreath(ring.Scales, phase + 0.02) - OrbLattice.RestBreath(ring.Scales, phase)) / 0.02;
            var opacity = Math.Abs(OrbLattice.RestBreath(ring.Opacities, phase + 0.02) - OrbLattice.RestBreath(ring.Opacities, phase)) / 0.02;
            if (sizing > 0) step = Math.Min(step, 0.4 / (sizing * ring.Reach * scale));
            if (opacity > 0) step = Math.Min(step, 4.0 / 255 / opacity);
        }
        return Math.Max(BreathFastest, step);
    }

    private void StopBreath()
    {
        breathTimer.Stop();
        // Clearing the rings makes the next epoch rebuild them for its frame.
        Array.Clear(breathRings);
    }

    /// <summary>The ink colour at the given opacity.</summary>
    private Color White(double opacity) =>
        Color.FromArgb((byte)Math.Round(opacity * 255), Ink.R, Ink.G, Ink.B);

    /// <summary>The lattice frame for the square box, centred in the control.</summary>
    private static OrbFrame Frame(double width, double height, double box, bool quartz) =>
        new(width / 2, height / 2, box * (quartz ? 1.2 : 1.9607843137254901));

    private static (double Pill, double Dot) Fills(bool quartz, double readiness)
    {
        double restPill, restDot, readyPill, readyDot;
        if (quartz) { restPill = 0.8; restDot = 0.39; readyPill = 0.95; readyDot = 0.55; }
        else { restPill = 0.55; restDot = 0.26; readyPill = 0.65; readyDot = 0.37; }
        return (restPill + (readyPill - restPill) * readiness, restDot + (readyDot - restDot) * readiness);
    }

    /// <summary>
    /// A bead's opacity: the fill for its shape lifted by its breath, weighted by its alpha and
    /// lamp and by the still brightness, capped at 1.
    /// </summary>
    private static double BeadOpacity(OrbPose pose, (double Pill, double Dot) fills, double still)
    {
        var fill = pose.Shape == OrbShape.Pill
            ? fills.Pill + 0.18 * pose.Breath
            : fills.Dot + 0.22 * pose.Breath;
        // RestAlpha sets the scale: a bead at rest alpha with full lamp keeps its whole fill, and
        // lamp 0 halves it. A pill at fill 0.8 with breath 1 reaches 0.98.
        return Math.Min(1, fill * (pose.Alpha / RestAlpha * (0.5 + 0.5 * pose.Lamp)) * still);
    }

    /// <summary>
    /// Fades a bead out as it reaches the disc edge: alpha drops to 0 at `radius` and is full once
    /// the bead's extent is 15% of the radius inside.
    /// </summary>
    private static OrbPose WithinDisc(OrbPose bead, OrbFrame frame, double radius)
    {
        var across = (bead.Shape == OrbShape.Pill ? bead.Size * 1.2 : bead.Size) / 2;
        var dx = bead.X - frame.Cx;
        var dy = bead.Y - frame.Cy;
        var distance = Math.Sqrt(dx * dx + dy * dy) + across;
        // For radius 20 the fade band is 3. A bead reaching 17 or less is full, 18.5 is at half
        // and 20 or beyond is gone.
        return bead with { Alpha = bead.Alpha * Math.Clamp((radius - distance) / (radius * 0.15), 0, 1) };
    }

    /// <summary>
    /// The rect for a pill bead centred on (x,y) with thickness `s`; its length stretches up to
    /// 1.2 times `s`, varied by the seeded tilt.
    /// </summary>
    private static Rect PillRect(double x, double y, double s, double seed, double? tilt)
    {
        // sx stays within ±0.35, so the length lies between about 1.188 s and 1.2 s. Without a
        // tilt the length is 1.2 s, so s = 4 gives 4.8. The seed spreads the pills' phases over a
        // full turn.
        var sx = tilt is { } t ? Math.Sin(t * 0.25 + seed * 6.28) * 0.35 : 0;
        var a = s * (1 + (1.2 - 1) * Math.Cos(sx));
        return new(x - a / 2, y - s / 2, a, s);
    }

    private sealed record BreathRing(OrbPose[] Beads, double[] Scales, double[] Opacities, double Reach);
}
