using Cortex.Core.Audio;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;

namespace Cortex.Core.Features.ReadAloud;

/// <summary>
/// Reads text aloud: speaks it through the voice service and plays the clip, one line at a time,
/// in the voice the settings name. A newer line or a stop cuts the one before it off.
/// Changed is raised whenever <see cref="IsSpeaking"/> moves, possibly off the caller's thread.
/// </summary>
public sealed class ReadAloudController : IDisposable
{
    /// <summary>The setting that names the voice to read with.</summary>
    public const string VoiceKey = "read_aloud_voice";

    /// <summary>The voice read with when the settings name none.</summary>
    public const string DefaultVoice = "default";

    private readonly ITtsClient tts;
    private readonly IAudioPlayback playback;
    private readonly IUserSettings settings;
    private readonly Func<bool> silenced;
    private readonly object gate = new();
    private CancellationTokenSource? line;
    private bool speaking;

    /// <param name="silenced">While this answers true nothing is read aloud.</param>
    public ReadAloudController(ITtsClient tts, IAudioPlayback playback, IUserSettings settings, Func<bool> silenced)
    {
        this.tts = tts;
        this.playback = playback;
        this.settings = settings;
        this.silenced = silenced;
        playback.Finished += OnPlayed;
        playback.Failed += OnFailed;
    }

    /// <summary>Raised when speaking starts or stops.</summary>
    public event Action? Changed;

    /// <summary>Whether a line is being spoken, from asking for it until it has played.</summary>
    public bool IsSpeaking
    {
        get { lock (gate) return speaking; }
    }

    /// <summary>
    /// Speaks the text, cutting off any line before it. Blank text, or text while silenced, is
    /// not spoken. A voice service that fails ends the line and the failure is thrown.
    /// </summary>
    public async Task SpeakAsync(string text, string? voice = null, SpeakTuning? tuning = null)
    {
        if (text.Trim().Length == 0 || silenced())
            return;
        Stop();
        var mine = new CancellationTokenSource();
        lock (gate) line = mine;
        SetSpeaking(true);
        try
        {
            var clip = await tts.SpeakAsync(text, voice ?? settings.Get(VoiceKey) ?? DefaultVoice, null, tuning, mine.Token).ConfigureAwait(false);
            lock (gate)
            {
                // Stopped or replaced while the voice was being made: the clip is not played.
                if (!ReferenceEquals(line, mine))
                    return;
            }
            playback.Play(clip);
        }
        catch (OperationCanceledException) when (mine.IsCancellationRequested)
        {
        }
        catch (Exception)
        {
            End(mine);
            throw;
        }
    }

    /// <summary>Stops the line being spoken, if any.</summary>
    public void Stop()
    {
        CancellationTokenSource? was;
        lock (gate)
        {
            was = line;
            line = null;
        }
        if (was is null)
            return;
        was.Cancel();
        playback.Stop();
        SetSpeaking(false);
    }

    public void Dispose()
    {
        playback.Finished -= OnPlayed;
        playback.Failed -= OnFailed;
        Stop();
    }

    private void OnPlayed() => End(null);

    private void OnFailed(Exception _) => End(null);

    /// <summary>Ends the line, or only the given one when it is still the current line.</summary>
    private void End(CancellationTokenSource? only)
    {
        lock (gate)
        {
            if (line is null || (only is not null && !ReferenceEquals(line, only)))
                return;
            line = null;
        }
        SetSpeaking(false);
    }

    private void SetSpeaking(bool value)
    {
        lock (gate)
        {
            if (speaking == value)
                return;
            speaking = value;
        }
        Changed?.Invoke();
    }
}
