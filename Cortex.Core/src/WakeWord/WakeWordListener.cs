namespace Cortex.Core.WakeWord;

/// <summary>
/// Listens for the assistant's name while it is armed and nothing else holds the microphone: not
/// while the call form is up, push-to-talk is held, or a note is recording. The detector runs only
/// while the listener listens; Fired carries the phrase heard, on the detector's thread. The detector
/// stays its owner's to dispose.
/// </summary>
public sealed class WakeWordListener : IDisposable
{
    private readonly IWakeWordDetector detector;
    private readonly object gate = new();
    private bool active;
    private bool callFormUp;
    private bool pushToTalk;
    private bool noteRecording;
    private bool running;
    private WakePhase phase;

    public WakeWordListener(IWakeWordDetector detector, string phrase)
    {
        this.detector = detector;
        Phrase = phrase;
        detector.Detected += OnDetected;
        detector.PhaseChanged += OnPhaseChanged;
    }

    /// <summary>The phrase listened for.</summary>
    public string Phrase { get; }

    /// <summary>Raised with the phrase when it is heard while listening.</summary>
    public event Action<string>? Fired;

    /// <summary>Where listening stands, as the detector last reported it; Starting until it reports.</summary>
    public WakePhase Phase
    {
        get { lock (gate) return phase; }
    }

    /// <summary>Raised with the new phase when the detector reports a change, on the detector's thread.</summary>
    public event Action<WakePhase>? PhaseChanged;

    /// <summary>Whether the detector is running now.</summary>
    public bool IsListening
    {
        get { lock (gate) return running; }
    }

    /// <summary>Arms the listener.</summary>
    public void Activate() => Change(() => active = true);

    /// <summary>Disarms the listener.</summary>
    public void Deactivate() => Change(() => active = false);

    /// <summary>While the call form is up, the call has the microphone.</summary>
    public void SetCallFormUp(bool up) => Change(() => callFormUp = up);

    /// <summary>While push-to-talk is held, it has the microphone.</summary>
    public void SetPushToTalk(bool held) => Change(() => pushToTalk = held);

    /// <summary>While a note is recording, a wake word would open a second session over it.</summary>
    public void SetNoteRecording(bool recording) => Change(() => noteRecording = recording);

    public void Dispose()
    {
        detector.Detected -= OnDetected;
        detector.PhaseChanged -= OnPhaseChanged;
        Deactivate();
    }

    private void Change(Action set)
    {
        lock (gate)
        {
            set();
            var listen = active && !callFormUp && !pushToTalk && !noteRecording;
            if (listen == running) return;
            running = listen;
            if (listen) detector.Start();
            else detector.Stop();
        }
    }

    private void OnPhaseChanged(WakePhase next)
    {
        lock (gate)
        {
            if (phase == next) return;
            phase = next;
        }
        PhaseChanged?.Invoke(next);
    }

    private void OnDetected()
    {
        if (IsListening) Fired?.Invoke(Phrase);
    }
}
