using Cortex.Core.Voice;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// A photo booth conversation: the microphone goes to the booth's line, its voice comes back to
/// the speakers, and its followers see what it heard, what it said, whether it is speaking or
/// listening, and when it starts and ends. It ends by the booth's own words, by a dropped line, or
/// by being let go.
/// </summary>
public sealed class PhotoBoothCall : IAsyncDisposable
{
    private readonly PhotoBoothSocket socket;
    private readonly IAudioDevice audio;
    private readonly Action<string>? log;
    private readonly PhotoBoothRoomFilter filter;
    private readonly object gate = new();
    private bool on;
    private bool muted;

    public PhotoBoothCall(PhotoBoothSocket socket, IAudioDevice audio, Action<string>? log = null,
        PhotoBoothRoomFilter? filter = null)
    {
        this.socket = socket;
        this.audio = audio;
        this.log = log;
        this.filter = filter ?? PhotoBoothRoomFilter.Off;
        socket.Heard += heard => Heard?.Invoke(heard);
        socket.Said += said => Said?.Invoke(said);
        socket.Speaking += OnSpeaking;
        socket.Voice += pcm => audio.Play(pcm);
        socket.Ended += dropped => _ = EndAsync(dropped);
        audio.Captured += OnCaptured;
    }

    /// <summary>A finished utterance was heard, or typed.</summary>
    public event Action<PhotoBoothHeard>? Heard;

    /// <summary>The booth said a line: its reply so far, whole each time.</summary>
    public event Action<string>? Said;

    /// <summary>The call's state moved; read <see cref="Speaking"/> and <see cref="Listening"/> for where it is.</summary>
    public event Action? Changed;

    /// <summary>The conversation is on: the line is open and the microphone with it.</summary>
    public event Action? Started;

    /// <summary>The conversation is over; true when its line dropped.</summary>
    public event Action<bool>? Ended;

    /// <summary>Whether the conversation is on.</summary>
    public bool IsOn
    {
        get
        {
            lock (gate) return on;
        }
    }

    /// <summary>Whether what the microphone hears goes to the booth now.</summary>
    public bool Listening
    {
        get
        {
            lock (gate) return on && !muted;
        }
    }

    /// <summary>Whether the booth is speaking right now.</summary>
    public bool Speaking { get; private set; }

    /// <summary>
    /// Opens the booth's line and the microphone, then starts. A failure to open either is thrown,
    /// with the line closed again.
    /// </summary>
    public async Task ListenAsync(CancellationToken ct = default)
    {
        await socket.OpenAsync(ct).ConfigureAwait(false);
        try
        {
            await audio.StartCaptureAsync(ct).ConfigureAwait(false);
        }
        catch
        {
            await socket.CloseAsync().ConfigureAwait(false);
            throw;
        }

        lock (gate) on = true;
        log?.Invoke("[photo-booth] call started");
        Started?.Invoke();
        Changed?.Invoke();
    }

    /// <summary>Holds the microphone back from the booth, or lets it through again.</summary>
    public void Mute(bool muted)
    {
        lock (gate) this.muted = muted;
        Changed?.Invoke();
    }

    /// <summary>Plays the booth's voice silently, or aloud again.</summary>
    public void SoundOff(bool off) => audio.OutputMuted = off;

    /// <summary>A line typed into the booth: heard as the person's, and sent as theirs.</summary>
    public void Type(string text)
    {
        if (!IsOn) return;
        Heard?.Invoke(new PhotoBoothHeard(text, Typed: true));
        Send(socket.SendTextAsync(text), "text");
    }

    /// <summary>Stops the booth mid-reply: its queued voice is dropped and the line told.</summary>
    public void Interrupt()
    {
        audio.StopPlayback();
        Send(socket.InterruptAsync(), "interrupt");
        OnSpeaking(false);
    }

    /// <summary>Lets the booth go: the line closes, the microphone and speakers with it.</summary>
    public async ValueTask DisposeAsync()
    {
        audio.Captured -= OnCaptured;
        await socket.CloseAsync().ConfigureAwait(false);
        await EndAsync(dropped: false).ConfigureAwait(false);
        await audio.DisposeAsync().ConfigureAwait(false);
    }

    private void OnSpeaking(bool speaking)
    {
        lock (gate)
        {
            if (Speaking == speaking) return;
            Speaking = speaking;
        }

        Changed?.Invoke();
    }

    private void OnCaptured(ReadOnlyMemory<byte> frame, double level)
    {
        if (!Listening) return;
        // The device may reuse its buffer once this returns, and the send finishes later.
        Send(socket.SendAudioAsync(filter.Pass(frame, level).ToArray()), "audio");
    }

    private async Task EndAsync(bool dropped)
    {
        lock (gate)
        {
            if (!on) return;
            on = false;
            Speaking = false;
        }

        audio.StopPlayback();
        await audio.StopCaptureAsync().ConfigureAwait(false);
        log?.Invoke($"[photo-booth] call ended dropped={(dropped ? 1 : 0)}");
        Changed?.Invoke();
        Ended?.Invoke(dropped);
    }

    private void Send(Task sending, string what) =>
        sending.ContinueWith(
            failed => log?.Invoke($"[photo-booth] {what} not sent error={failed.Exception!.InnerException!.GetType().Name}"),
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.Default);
}
