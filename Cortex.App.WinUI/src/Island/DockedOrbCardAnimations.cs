/*
 * Builds Composition keyframe animations for the docked orb card's visuals. Scalar and Vector run
 * from whatever value the property holds when the animation starts to one target, with optional
 * easing. The Sampled overloads build multi-stop linear timelines instead. Every builder passes
 * through ApplyTiming for duration and delay. Batch wraps animation starts in a scoped batch and
 * returns completion to the caller's dispatcher queue.
 */
using System.Collections.Generic;
using System.Numerics;
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Hosting;

namespace Cortex.App.Island;

/// <summary>
/// Composition keyframe helpers for the docked orb card.
/// </summary>
internal static class DockedOrbCardAnimations
{
    public static Visual VisualOf(UIElement element) => ElementCompositionPreview.GetElementVisual(element);

    /// <summary>
    /// Control points (0.42, 0) and (1, 1) give the common ease-in curve: a slow start that speeds
    /// up toward the end.
    /// </summary>
    public static CubicBezierEasingFunction EaseIn(Compositor compositor) =>
        compositor.CreateCubicBezierEasingFunction(new Vector2(0.42f, 0.0f), new Vector2(1.0f, 1.0f));

    /// <summary>
    /// Control points (0, 0) and (0.58, 1) mirror EaseIn: a fast start that settles slowly into the
    /// target.
    /// </summary>
    public static CubicBezierEasingFunction EaseOut(Compositor compositor) =>
        compositor.CreateCubicBezierEasingFunction(new Vector2(0.0f, 0.0f), new Vector2(0.58f, 1.0f));

    public static ScalarKeyFrameAnimation Scalar(
        Compositor compositor, float to, double seconds,
        CompositionEasingFunction? easing = null, double delay = 0)
    {
        var animation = compositor.CreateScalarKeyFrameAnimation();
        // Starting from the live value lets a new animation take over mid-flight without snapping
        // the property back to a fixed origin.
        animation.InsertExpressionKeyFrame(0.0f, "this.StartingValue");
        if (easing is null)
        {
            animation.InsertKeyFrame(1.0f, to);
        }
        else
        {
            animation.InsertKeyFrame(1.0f, to, easing);
        }

        ApplyTiming(animation, seconds, delay);
        return animation;
    }

    public static Vector3KeyFrameAnimation Vector(
        Compositor compositor, Vector3 to, double seconds,
        CompositionEasingFunction? easing = null, double delay = 0)
    {
        var animation = compositor.CreateVector3KeyFrameAnimation();
        animation.InsertExpressionKeyFrame(0.0f, "this.StartingValue");
        if (easing is null)
        {
            animation.InsertKeyFrame(1.0f, to);
        }
        else
        {
            animation.InsertKeyFrame(1.0f, to, easing);
        }

        ApplyTiming(animation, seconds, delay);
        return animation;
    }

    /// <summary>
    /// A multi-stop scalar timeline; frames are (seconds-from-zero, value) pairs.
    /// </summary>
    public static ScalarKeyFrameAnimation Sampled(
        Compositor compositor, IReadOnlyList<(double second, double value)> frames,
        double seconds, double delay = 0)
    {
        var animation = compositor.CreateScalarKeyFrameAnimation();
        var linear = compositor.CreateLinearEasingFunction();
        foreach (var (second, value) in frames)
        {
            // The first element of each pair becomes the keyframe's progress key, which
            // Composition reads as a fraction of Duration. Linear easing keeps each segment a
            // straight blend between neighbouring stops.
            animation.InsertKeyFrame((float)second, (float)value, linear);
        }

        ApplyTiming(animation, seconds, delay);
        return animation;
    }

    public static Vector3KeyFrameAnimation Sampled(
        Compositor compositor, IReadOnlyList<(double second, Vector3 value)> frames,
        double seconds, double delay = 0)
    {
        var animation = compositor.CreateVector3KeyFrameAnimation();
        var linear = compositor.CreateLinearEasingFunction();
        foreach (var (second, value) in frames)
        {
            animation.InsertKeyFrame((float)second, value, linear);
        }

        ApplyTiming(animation, seconds, delay);
        return animation;
    }

    private static void ApplyTiming(KeyFrameAnimation animation, double seconds, double delay)
    {
        // The one-millisecond floor means a zero or negative request still gets a positive
        // duration. For example, 0 becomes 0.001 s.
        animation.Duration = TimeSpan.FromSeconds(Math.Max(seconds, 0.001));
        if (delay > 0)
        {
            animation.DelayTime = TimeSpan.FromSeconds(delay);
            // With this behaviour the first keyframe is applied only after the delay, so the
            // property keeps its present value while waiting.
            animation.DelayBehavior = AnimationDelayBehavior.SetInitialValueAfterDelay;
        }
    }

    /// <summary>
    /// Enables the Translation property on the element's visual.
    /// </summary>
    public static void AllowTranslation(UIElement element) =>
        ElementCompositionPreview.SetIsTranslationEnabled(element, true);

    /// <summary>Runs start inside a scoped batch and, when given, fires completed on the current thread's dispatcher once the batch completes.</summary>
    public static void Batch(Compositor compositor, System.Action start, System.Action? completed)
    {
        // The batch must exist before start runs, because only animations started while it is open
        // are tracked by it.
        var batch = compositor.CreateScopedBatch(CompositionBatchTypes.Animation);
        start();
        batch.End();
        if (completed is null)
        {
            return;
        }

        // The queue is captured here on the calling thread so that completed runs there, not on
        // whichever thread raises Completed.
        var queue = Microsoft.UI.Dispatching.DispatcherQueue.GetForCurrentThread();
        batch.Completed += (_, _) => queue.TryEnqueue(() => completed());
    }
}
