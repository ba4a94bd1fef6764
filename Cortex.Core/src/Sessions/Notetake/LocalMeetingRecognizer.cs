using System.Text.Json.Nodes;
using System.Threading.Channels;
using Cortex.Core.Audio;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// Hears one side of a meeting on this PC: the side's sound is cut into utterances at pauses, and
/// each utterance goes, as a WAV clip, to the local model, told how to write what it hears down
/// (how spoken words are written, the words that may be said, and the names to spell as given). Each utterance's
/// words are raised in order, one at a time.
/// </summary>
public sealed class LocalMeetingRecognizer : IAsyncDisposable
{
    /// <summary>16 kHz 16-bit mono.</summary>
    const int SampleRate = 16_000;
    const int BytesPerSecond = SampleRate * 2;

    /// <summary>A frame at or above this level counts as speech.</summary>
    public const double SpeechLevel = 0.02;

    /// <summary>This much quiet after speech ends the utterance.</summary>
    public static readonly TimeSpan EndPause = TimeSpan.FromMilliseconds(700);

    /// <summary>An utterance is cut here even without a pause, so a long stretch is still written down as it goes.</summary>
    public static readonly TimeSpan Longest = TimeSpan.FromSeconds(30);

    readonly IAudioCaptureSource source;
    readonly ILocalModelEngine model;
    readonly string instructions;
    readonly Action<string>? log;
    readonly Channel<byte[]> utterances = Channel.CreateUnbounded<byte[]>(new UnboundedChannelOptions { SingleReader = true });
    readonly MemoryStream current = new();
    readonly object gate = new();
    readonly CancellationTokenSource stop = new();
    Task? hearing;
    int quietBytes;
    bool speaking;

    public LocalMeetingRecognizer(IAudioCaptureSource source, ILocalModelEngine model, IReadOnlyList<string> names,
        string prompt, string? spoken = null, Action<string>? log = null)
    {
        this.source = source;
        this.model = model;
        this.log = log;
        var told = new List<string> { string.IsNullOrWhiteSpace(spoken) ? "Write down the words spoken in the clip." : spoken };
        if (!string.IsNullOrWhiteSpace(prompt)) told.Add("Words that may be said: " + prompt + ".");
        if (names.Count > 0) told.Add("Spell these names as written: " + string.Join(", ", names) + ".");
        instructions = string.Join("\n", told);
    }

    /// <summary>The words of one utterance, raised in the order the utterances were spoken.</summary>
    public event Action<string>? Heard;

    /// <summary>Starts listening to the side and writing its utterances down.</summary>
    public async Task StartAsync(CancellationToken ct)
    {
        source.Captured += Hear;
        await source.StartAsync(ct).ConfigureAwait(false);
        hearing = Task.Run(() => WriteDownAsync(stop.Token));
    }

    /// <summary>Stops listening, then waits until every utterance heard so far, the last one too, is written down.</summary>
    public async Task DrainAsync()
    {
        source.Captured -= Hear;
        await source.StopAsync().ConfigureAwait(false);
        lock (gate)
        {
            if (current.Length > 0) utterances.Writer.TryWrite(current.ToArray());
            current.SetLength(0);
            speaking = false;
        }
        utterances.Writer.TryComplete();
        if (hearing is not null) await hearing.ConfigureAwait(false);
    }

    /// <summary>Cuts the sound at pauses: speech starts at a loud frame and ends after <see cref="EndPause"/> of quiet or at <see cref="Longest"/>.</summary>
    void Hear(ReadOnlyMemory<byte> pcm, double level)
    {
        lock (gate)
        {
            var loud = level >= SpeechLevel;
            if (!speaking && !loud) return;
            speaking = true;
            current.Write(pcm.Span);
            quietBytes = loud ? 0 : quietBytes + pcm.Length;
            if (quietBytes < EndPause.TotalSeconds * BytesPerSecond && current.Length < Longest.TotalSeconds * BytesPerSecond) return;
            utterances.Writer.TryWrite(current.ToArray());
            current.SetLength(0);
            quietBytes = 0;
            speaking = false;
        }
    }

    async Task WriteDownAsync(CancellationToken ct)
    {
        try
        {
            await foreach (var pcm in utterances.Reader.ReadAllAsync(ct).ConfigureAwait(false))
            {
                string? words;
                try
                {
                    words = (await model.CompleteAsync(Request(pcm), ct).ConfigureAwait(false))?.Trim();
                }
                catch (Exception e) when (e is not OperationCanceledException || !ct.IsCancellationRequested)
                {
                    log?.Invoke($"[meeting-local] utterance not heard ms={pcm.Length * 1000L / BytesPerSecond} reason={e.GetType().Name}");
                    continue;
                }
                // An utterance with no words made out (a cough, a door) is skipped.
                if (string.IsNullOrEmpty(words)) continue;
                Heard?.Invoke(words);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>A chat completion asking the model for the words in one clip.</summary>
    JsonObject Request(byte[] pcm) => new()
    {
        ["messages"] = new JsonArray(
            new JsonObject { ["role"] = "system", ["content"] = instructions },
            new JsonObject
            {
                ["role"] = "user",
                ["content"] = new JsonArray(new JsonObject
                {
                    ["type"] = "input_audio",
                    ["input_audio"] = new JsonObject { ["data"] = Convert.ToBase64String(Wav(pcm)), ["format"] = "wav" },
                }),
            }),
        ["temperature"] = 0.0,
    };

    /// <summary>16 kHz 16-bit mono PCM with its WAV header.</summary>
    static byte[] Wav(byte[] pcm)
    {
        using var wav = new MemoryStream(44 + pcm.Length);
        using var writer = new BinaryWriter(wav);
        writer.Write("RIFF"u8);
        writer.Write(36 + pcm.Length);
        writer.Write("WAVE"u8);
        writer.Write("fmt "u8);
        writer.Write(16);
        writer.Write((short)1);
        writer.Write((short)1);
        writer.Write(SampleRate);
        writer.Write(BytesPerSecond);
        writer.Write((short)2);
        writer.Write((short)16);
        writer.Write("data"u8);
        writer.Write(pcm.Length);
        writer.Write(pcm);
        writer.Flush();
        return wav.ToArray();
    }

    public async ValueTask DisposeAsync()
    {
        source.Captured -= Hear;
        utterances.Writer.TryComplete();
        stop.Cancel();
        if (hearing is not null) await hearing.ConfigureAwait(false);
        stop.Dispose();
    }
}
