namespace Cortex.App.Shell;

/// <summary>
/// Decides when someone has started and finished speaking, from the levels of 20ms frames of 16-bit
/// mono PCM at 16kHz. The result is the same whether the samples are fed in one buffer or a few at a
/// time, because samples wait until a whole frame has arrived.
/// </summary>
/// <remarks>
/// <para>
/// A level rather than a speech model, because pausing while running a report is ordinary speaking,
/// and a model that calls a pause the end of an utterance is exactly what this is not.
/// </para>
/// <para>
/// Speech begins once a few frames in a row clear the room, read as a low percentile of the recent
/// frames, by <see cref="BeginMargin"/>. It holds while frames stay above both the room plus
/// <see cref="HoldMargin"/> and <see cref="BelowPeak"/> under the utterance's own peak, and never
/// below <see cref="QuietestVoice"/>.
/// </para>
/// </remarks>
public sealed class UtteranceDetector
{
    public const int SampleRate = 16000;

    /// <summary>
    /// 320 samples is 20 ms at 16000 Hz.
    /// </summary>
    private const int FrameSamples = 320;
    /// <summary>
    /// 75 frames of levels, about 1.5 s, feed the room estimate.
    /// </summary>
    private const int FloorWindow = 75;

    private static readonly TimeSpan FrameDuration = TimeSpan.FromMilliseconds(20);

    private const int FramesToBegin = 3;
    /// <summary>
    /// 10 voiced frames, 200 ms. EdgeFrames is 300 ms, and LongestFrames is 8 s, counting the
    /// pre-roll.
    /// </summary>
    private const int FewestVoicedFrames = 10;
    private const int EdgeFrames = 15;
    private const int LongestFrames = 400;
    private const float BeginMargin = 12f;
    private const float HoldMargin = 8f;
    private const float BelowPeak = 15f;
    /// <summary>
    /// Levels are in dB relative to full scale, so 0 is loudest and silence is about -90.
    /// </summary>
    private const float QuietestVoice = -50f;

    private readonly int finalSilenceFrames;
    private readonly List<float> levels = [];
    private readonly List<short> pending = [];
    private bool isTalking;
    private float room;
    private float peak;
    private int voicedRun;
    private int voicedFrames;
    private int quietFrames;
    private List<short> before = [];
    private List<short> utterance = [];

    public UtteranceDetector(TimeSpan finalSilence)
    {
        // Rounded up to whole frames, with at least one: 700 ms gives 35 frames, 710 ms gives 36,
        // and zero gives 1.
        finalSilenceFrames = Math.Max(1, (int)Math.Ceiling(finalSilence / FrameDuration));
    }

    /// <summary>
    /// The requests completed by these frames, in order. A fragment too short to contain any real
    /// speech is dropped.
    /// </summary>
    public IReadOnlyList<short[]> Feed(ReadOnlySpan<short> samples)
    {
        foreach (var sample in samples)
        {
            pending.Add(sample);
        }

        List<short[]> completed = [];
        var taken = 0;

        // Fewer than 320 leftover samples stay pending for the next call, which keeps results
        // independent of buffer sizes.
        while (pending.Count - taken >= FrameSamples)
        {
            if (Take(pending.GetRange(taken, FrameSamples)) is { } request)
            {
                completed.Add(request);
            }

            taken += FrameSamples;
        }

        pending.RemoveRange(0, taken);
        return completed;
    }

    /// <summary>Drops any half-built utterance, leaving the room estimate intact.</summary>
    public void Reset()
    {
        // The pending partial frame is dropped so it is not joined to unrelated later audio. The
        // stored levels are kept.
        pending.Clear();
        EndUtterance();
    }

    private void EndUtterance()
    {
        before = [];
        utterance = [];
        isTalking = false;
        voicedRun = 0;
        voicedFrames = 0;
        quietFrames = 0;
    }

    private short[]? Take(List<short> frame)
    {
        var level = Level(frame);

        if (!isTalking)
        {
            // The room is read from the frames before this one, as a low percentile rather than a running minimum.
            var floor = levels.Count == 0 ? level : levels.Order().ElementAt(levels.Count / 5);
            Remember(level);
            before.AddRange(frame);

            // Only the last ~300ms before speech is kept.
            if (before.Count > EdgeFrames * FrameSamples)
            {
                before.RemoveRange(0, FrameSamples);
            }

            // Voice has to clear the room by BeginMargin, and also be above QuietestVoice.
            voicedRun = level > Math.Max(floor + BeginMargin, QuietestVoice) ? voicedRun + 1 : 0;
            // The peak restarts with each new run of voiced frames.
            peak = voicedRun == 1 ? level : Math.Max(peak, level);

            if (voicedRun >= FramesToBegin)
            {
                // The 3 voiced frames and up to 12 earlier ones become the start of the utterance.
                Begin(floor);
            }

            return null;
        }

        Remember(level);
        utterance.AddRange(frame);
        peak = Math.Max(peak, level);

        // The bar for holding is the higher of the room plus HoldMargin and BelowPeak under this
        // utterance's own peak.
        var holding = level > Math.Max(Math.Max(room + HoldMargin, peak - BelowPeak), QuietestVoice);

        if (holding)
        {
            voicedRun++;
            voicedFrames++;
            // One or two loud frames still count toward the silence. Only a run of FramesToBegin
            // resets it.
            quietFrames = voicedRun >= FramesToBegin ? 0 : quietFrames + 1;
        }
        else
        {
            voicedRun = 0;
            quietFrames++;
        }

        if (quietFrames < finalSilenceFrames && utterance.Count < LongestFrames * FrameSamples)
        {
            return null;
        }

        // Keeps EdgeFrames of the quiet it ended on; an utterance that reaches LongestFrames is cut there.
        var keep = Math.Max(0, quietFrames - EdgeFrames) * FrameSamples;
        // voicedFrames starts at 3 in Begin. Under 10, the utterance is discarded and null is
        // returned.
        var finished = voicedFrames >= FewestVoicedFrames ? utterance.Take(utterance.Count - keep).ToArray() : null;
        EndUtterance();
        return finished;
    }

    private void Remember(float level)
    {
        levels.Add(level);

        if (levels.Count > FloorWindow)
        {
            levels.RemoveAt(0);
        }
    }

    private void Begin(float floor)
    {
        isTalking = true;
        room = floor;
        // The pre-roll list is handed over whole, and a fresh list replaces it, so the two are
        // never shared.
        utterance = before;
        before = [];
        voicedFrames = voicedRun;
        quietFrames = 0;
    }

    private static float Level(List<short> frame)
    {
        var squares = 0f;

        foreach (var sample in frame)
        {
            // Summed as float, because 320 full-scale squares (about 3.4e11) exceed the int range.
            squares += sample * (float)sample;
        }

        var rms = MathF.Sqrt(squares / frame.Count);
        // The RMS is clamped to 1, so digital silence gives about -90.3 rather than the log of
        // zero.
        return 20f * MathF.Log10(Math.Max(rms, 1f) / 32767f);
    }
}
