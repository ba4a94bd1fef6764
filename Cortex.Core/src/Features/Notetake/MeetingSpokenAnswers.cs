using Cortex.Core.Features.ReadAloud;
using Cortex.Core.Voice;

namespace Cortex.Core.Features.Notetake;

/// <summary>
/// Speaks a meeting's answers aloud through the read-aloud voice, with the meeting's own sound
/// lowered while it does. Changed is raised whenever speaking starts or stops, possibly off the
/// UI thread.
/// </summary>
public sealed class MeetingSpokenAnswers : IDisposable
{
    private readonly ReadAloudController readAloud;
    private readonly IMeetingAudioDuck duck;
    private readonly Func<bool> keptOutOfRecording;
    private readonly Action<string> log;
    private readonly string? voice;
    private readonly SpeakTuning? tuning;
    private bool ducked;

    /// <param name="keptOutOfRecording">Whether the assistant's voice can be kept out of the recording now.</param>
    /// <param name="voice">The voice answers are spoken in; null for the read-aloud setting's.</param>
    public MeetingSpokenAnswers(ReadAloudController readAloud, IMeetingAudioDuck duck, Func<bool> keptOutOfRecording,
        Action<string> log, string? voice, SpeakTuning? tuning)
    {
        this.readAloud = readAloud;
        this.duck = duck;
        this.keptOutOfRecording = keptOutOfRecording;
        this.log = log;
        this.voice = voice;
        this.tuning = tuning;
        readAloud.Changed += OnReadAloudChanged;
    }

    /// <summary>Raised when speaking starts or stops.</summary>
    public event Action? Changed;

    /// <summary>Whether an answer is being spoken now.</summary>
    public bool IsSpeaking => readAloud.IsSpeaking;

    /// <summary>Whether the assistant's voice is kept out of the recording, so answering aloud would not be transcribed.</summary>
    public bool KeptOutOfRecording => keptOutOfRecording();

    /// <summary>Speaks the answer, cutting off any answer before it. A failed voice is logged.</summary>
    public void Speak(string text)
    {
        readAloud.SpeakAsync(text, voice, tuning).ContinueWith(
            task => log($"[meeting] spoken answer failed: {task.Exception?.GetBaseException().Message}"),
            TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>Stops the answer being spoken, if any.</summary>
    public void Stop() => readAloud.Stop();

    public void Dispose()
    {
        readAloud.Changed -= OnReadAloudChanged;
        readAloud.Stop();
        Restore();
    }

    private void OnReadAloudChanged()
    {
        if (readAloud.IsSpeaking)
        {
            if (!ducked)
            {
                ducked = true;
                duck.Duck();
            }
        }
        else
        {
            Restore();
        }
        Changed?.Invoke();
    }

    private void Restore()
    {
        if (!ducked)
            return;
        ducked = false;
        duck.Restore();
    }
}
