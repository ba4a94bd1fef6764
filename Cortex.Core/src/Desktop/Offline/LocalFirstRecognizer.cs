using System.Net.WebSockets;
using System.Threading.Channels;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Voice;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Listens on this computer: the microphone is opened at the first ask, its sound is cut into
/// utterances at pauses, and each utterance is made out by the speech server (with the settings'
/// keyterms) while it answers, else by the on-device recognizer.
/// </summary>
public sealed class LocalFirstRecognizer : IOfflineHearing, Cortex.Core.Audio.IMicOwnership
{
    /// <summary>16 kHz 16-bit mono.</summary>
    const int BytesPerSecond = 32_000;

    /// <summary>A frame at or above this level counts as speech.</summary>
    public const double SpeechLevel = 0.02;

    /// <summary>This much quiet after speech ends the utterance.</summary>
    public static readonly TimeSpan EndPause = TimeSpan.FromMilliseconds(700);

    /// <summary>How long the speech server has to make out an utterance before this PC hears it.</summary>
    public static readonly TimeSpan ServerWait = TimeSpan.FromSeconds(4);

    readonly IOfflineRecognizer onDevice;
    readonly LocalFluxSpeech server;
    readonly string language;
    readonly Func<IAudioDevice> audio;
    readonly Action<string>? log;
    readonly Channel<byte[]> utterances = Channel.CreateUnbounded<byte[]>();
    readonly MemoryStream current = new();
    readonly object gate = new();
    IAudioDevice? device;
    bool serverSilent;
    int quietBytes;
    bool speaking;

    public LocalFirstRecognizer(
        IOfflineRecognizer onDevice,
        LocalSpeechSettings speech,
        string language,
        Func<IAudioDevice> audio,
        Action<string>? log = null)
    {
        this.onDevice = onDevice;
        Speech = speech;
        server = new LocalFluxSpeech(() => speech.Url, log);
        this.language = language;
        this.audio = audio;
        this.log = log;
    }

    /// <summary>Where offline listening goes on this computer.</summary>
    public LocalSpeechSettings Speech { get; }

    /// <summary>Raised with the words of each utterance the recognizer made out.</summary>
    public event Action<string>? Recognized;

    public async Task<string?> NextAsync(CancellationToken ct)
    {
        await OpenAsync(ct).ConfigureAwait(false);
        while (await utterances.Reader.WaitToReadAsync(ct).ConfigureAwait(false))
        {
            if (!utterances.Reader.TryRead(out var pcm)) continue;
            var words = (await HearAsync(pcm, ct).ConfigureAwait(false))?.Trim();
            // An utterance with no words made out (a cough, a door) is skipped, not answered.
            if (string.IsNullOrEmpty(words)) continue;
            log?.Invoke($"[offline] heard ms={pcm.Length * 1000L / BytesPerSecond} chars={words.Length}");
            Recognized?.Invoke(words);
            return words;
        }
        return null;
    }

    /// <summary>
    /// The speech server's words for an utterance when it makes some out within <see cref="ServerWait"/>;
    /// else the on-device recognizer's: for this utterance when the server errs, closes with no words or is
    /// late, and for the rest of this listening when it doesn't connect.
    /// </summary>
    async Task<string?> HearAsync(byte[] pcm, CancellationToken ct)
    {
        if (Speech.Enabled && !serverSilent)
        {
            try
            {
                using var wait = CancellationTokenSource.CreateLinkedTokenSource(ct);
                wait.CancelAfter(ServerWait);
                await using var hearing = await server.OpenAsync(Speech.Keyterms.Terms, wait.Token).ConfigureAwait(false);
                hearing.Send(pcm);
                var words = await hearing.FinishAsync(wait.Token).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(words)) return words;
                log?.Invoke("[offline] speech server made out no words, heard on this PC");
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested)
            {
                log?.Invoke("[offline] speech server didn't answer in time, heard on this PC");
            }
            catch (Exception error) when (error is WebSocketException or IOException or HttpRequestException)
            {
                serverSilent = true;
                log?.Invoke($"[offline] speech server didn't answer error={error.GetType().Name}, heard on this PC");
            }
        }
        return await onDevice.RecognizeAsync(pcm, language, ct).ConfigureAwait(false);
    }

    async Task OpenAsync(CancellationToken ct)
    {
        IAudioDevice opened;
        lock (gate)
        {
            if (device is not null) return;
            opened = device = audio();
        }
        opened.Captured += Hear;
        try
        {
            await opened.StartCaptureAsync(ct).ConfigureAwait(false);
        }
        catch (UnauthorizedAccessException)
        {
            log?.Invoke("[offline] microphone refused");
            utterances.Writer.TryComplete();
        }
    }

    /// <summary>Cuts the sound at pauses: speech starts at a loud frame and ends after <see cref="EndPause"/> of quiet.</summary>
    void Hear(ReadOnlyMemory<byte> pcm, double level)
    {
        lock (gate)
        {
            bool loud = level >= SpeechLevel;
            if (!speaking && !loud) return;
            speaking = true;
            current.Write(pcm.Span);
            quietBytes = loud ? 0 : quietBytes + pcm.Length;
            if (quietBytes < EndPause.TotalSeconds * BytesPerSecond) return;
            utterances.Writer.TryWrite(current.ToArray());
            current.SetLength(0);
            quietBytes = 0;
            speaking = false;
        }
    }

    /// <summary>Whether listening is over (disposed, or the microphone refused).</summary>
    public bool Ended => utterances.Reader.Completion.IsCompleted;

    /// <summary>Closes the microphone, if it is open; what was being heard is dropped.</summary>
    public async Task ReleaseMicAsync()
    {
        IAudioDevice? opened;
        lock (gate)
        {
            opened = device;
            current.SetLength(0);
            quietBytes = 0;
            speaking = false;
        }
        if (opened is not null)
            await opened.StopCaptureAsync().ConfigureAwait(false);
    }

    /// <summary>Opens the microphone again, on the device picked now, if it had been opened.</summary>
    public async Task ReclaimMicAsync()
    {
        IAudioDevice? opened;
        lock (gate) opened = device;
        if (opened is not null && !Ended)
            await opened.StartCaptureAsync(CancellationToken.None).ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync()
    {
        utterances.Writer.TryComplete();
        IAudioDevice? opened;
        lock (gate)
        {
            opened = device;
        }
        if (opened is null) return;
        opened.Captured -= Hear;
        await opened.StopCaptureAsync().ConfigureAwait(false);
        await opened.DisposeAsync().ConfigureAwait(false);
    }
}
