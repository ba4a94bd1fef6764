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

    public WakeWordListener(IWakeWordDetector detector, string phrase)
    {
        this.detector = detector;
        Phrase = phrase;
        detector.Detected += OnDetected;
    }

    /// <summary>The phrase listened for.</summary>
    public string Phrase { get; }

    /// <summary>Raised with the phrase when it is heard while listening.</summary>
    public event Action<string>? Fired;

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

    private void OnDetected()
    {
        if (IsListening) Fired?.Invoke(Phrase);
    }
}
