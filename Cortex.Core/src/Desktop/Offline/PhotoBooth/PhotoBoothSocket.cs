using Cortex.Core.Voice;
using Cortex.Wire.Voice;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The booth's line to the local speech endpoint: one voice socket at a time, opened with a start
/// frame. It sends the microphone and typed lines, and reads back what was heard, what the booth
/// says, its voice, and the end of the line.
/// </summary>
public sealed class PhotoBoothSocket : IAsyncDisposable
{
    private static readonly IReadOnlyDictionary<string, string> NoHeaders = new Dictionary<string, string>();

    private readonly PhotoBoothParts parts;
    private readonly object gate = new();
    private IVoiceSocket? socket;
    /// <summary>The id of the last final utterance, so a second final under it is a revision.</summary>
    private string? lastHeard;
    /// <summary>Whether the current line has had a frame from the far side.</summary>
    private bool answered;

    public PhotoBoothSocket(PhotoBoothParts parts) => this.parts = parts;

    /// <summary>What the line was built from.</summary>
    public PhotoBoothParts Parts => parts;

    /// <summary>
    /// Whether the words heard are asked for in the log (CORTEX_BOOTH_LOG_WORDS set to "1" or
    /// "true"); otherwise only their length is logged.
    /// </summary>
    public static bool WordsAsked(string? variable) =>
        variable?.Trim().ToLowerInvariant() is "1" or "true";

    /// <summary>A finished utterance, or a revision of the last one.</summary>
    public event Action<PhotoBoothHeard>? Heard;

    /// <summary>The booth's reply so far, whole each time.</summary>
    public event Action<string>? Said;

    /// <summary>The far side sent its first frame since the line opened: it answers.</summary>
    public event Action? Answered;

    /// <summary>Speech is being heard, before its utterance is finished.</summary>
    public event Action? Overheard;

    /// <summary>The booth's voice started or stopped.</summary>
    public event Action<bool>? Speaking;

    /// <summary>A piece of the booth's voice to play.</summary>
    public event Action<byte[]>? Voice;

    /// <summary>
    /// The line ended without being closed from this side: true when it dropped, false when the
    /// booth ended it by its own words.
    /// </summary>
    public event Action<bool>? Ended;

    /// <summary>The speech server's address as a socket address: http becomes ws, https wss.</summary>
    static Uri SocketAddress(Uri endpoint) => endpoint.Scheme is "http" or "https"
        ? new UriBuilder(endpoint)
        {
            Scheme = endpoint.Scheme == "https" ? "wss" : "ws",
            Port = endpoint.IsDefaultPort ? -1 : endpoint.Port,
        }.Uri
        : endpoint;

    /// <summary>Opens a fresh line on the endpoint and starts the conversation.</summary>
    public async Task OpenAsync(CancellationToken ct = default)
    {
        var next = parts.Sockets();
        next.TextReceived += text => OnText(next, text);
        next.BinaryReceived += bytes =>
        {
            if (IsCurrent(next)) Voice?.Invoke(bytes);
        };
        next.Closed += why => Finish(next, dropped: why is not null, why);
        try
        {
            await next.ConnectAsync(SocketAddress(parts.Endpoint), NoHeaders, ct).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log($"[photo-booth] socket open failed error={ex.GetType().Name}");
            await next.DisposeAsync().ConfigureAwait(false);
            throw;
        }

        lock (gate)
        {
            socket = next;
            lastHeard = null;
            answered = false;
        }

        await next.SendTextAsync(ClientFrames.Start(null, null, null), ct).ConfigureAwait(false);
        Log("[photo-booth] socket open");
    }

    /// <summary>Sends one frame of the microphone.</summary>
    public Task SendAudioAsync(ReadOnlyMemory<byte> pcm) =>
        Current() is { } open ? open.SendBinaryAsync(pcm) : Task.CompletedTask;

    /// <summary>Sends a typed line, as the person's.</summary>
    public Task SendTextAsync(string text) =>
        Current() is { } open ? open.SendTextAsync(ClientFrames.TextInput(text)) : Task.CompletedTask;

    /// <summary>
    /// Sends a cue of the event's script (greet, nudge, face_lost, new_visitor, look, farewell, or
    /// warm to wake its voice), with the line to say when the cue carries one; the far side
    /// answers in the booth's voice.
    /// </summary>
    public Task SendCueAsync(string cue, string? text = null) =>
        Current() is { } open ? open.SendTextAsync(Frame("booth_cue", new() { ["cue"] = cue, ["text"] = text })) : Task.CompletedTask;

    /// <summary>Tells the booth who the camera sees: whether someone is in the frame, how many faces, the widest one's share.</summary>
    public Task SendPresenceAsync(bool inFrame, PhotoBoothFaces? faces) =>
        Current() is { } open
            ? open.SendTextAsync(Frame("booth_presence", new()
            {
                ["in_frame"] = inFrame,
                ["faces"] = faces?.Count,
                ["widest_share"] = faces?.WidestShare,
            }))
            : Task.CompletedTask;

    /// <summary>Stops the booth mid-reply.</summary>
    public Task InterruptAsync() =>
        Current() is { } open ? open.SendTextAsync(ClientFrames.Interrupt()) : Task.CompletedTask;

    /// <summary>
    /// Ends the line from this side: says so, closes and lets the socket go. No Ended is raised;
    /// a line not open is left alone.
    /// </summary>
    public async Task CloseAsync()
    {
        IVoiceSocket? open;
        lock (gate)
        {
            open = socket;
            socket = null;
        }

        if (open is null) return;
        try
        {
            await open.SendTextAsync(ClientFrames.End(false)).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            Log($"[photo-booth] end frame not sent error={ex.GetType().Name}");
        }

        await open.CloseAsync().ConfigureAwait(false);
        await open.DisposeAsync().ConfigureAwait(false);
        Log("[photo-booth] socket closed");
    }

    public ValueTask DisposeAsync() => new(CloseAsync());

    private IVoiceSocket? Current()
    {
        lock (gate) return socket;
    }

    private bool IsCurrent(IVoiceSocket line)
    {
        lock (gate) return ReferenceEquals(line, socket);
    }

    private void OnText(IVoiceSocket line, string text)
    {
        if (!IsCurrent(line)) return;
        bool first;
        lock (gate)
        {
            first = !answered;
            answered = true;
        }

        if (first) Answered?.Invoke();
        switch (ServerFrame.Decode(text))
        {
            case UserTranscriptFrame { Final: true } heard:
                bool revises;
                lock (gate)
                {
                    revises = heard.Id.Length > 0 && heard.Id == lastHeard;
                    lastHeard = heard.Id;
                }

                Log(parts.LogsWords
                    ? $"[photo-booth] heard revises={(revises ? 1 : 0)} text={heard.Text}"
                    : $"[photo-booth] heard revises={(revises ? 1 : 0)} chars={heard.Text.Length}");
                Heard?.Invoke(new PhotoBoothHeard(heard.Text, revises));
                break;
            case UserTranscriptFrame { Final: false }:
                Overheard?.Invoke();
                break;
            case AgentTextFrame reply:
                Said?.Invoke(reply.Text);
                break;
            case AgentSpeakingFrame speaking:
                Speaking?.Invoke(speaking.Speaking);
                break;
            case CallEndedFrame ended:
                Finish(line, dropped: false, ended.Reason);
                break;
            case ErrorFrame { Fatal: true } error:
                Finish(line, dropped: true, error.Message);
                break;
        }
    }

    /// <summary>The line's end as the far side made it; only the current line's first end counts.</summary>
    private void Finish(IVoiceSocket line, bool dropped, string? why)
    {
        lock (gate)
        {
            if (!ReferenceEquals(line, socket)) return;
            socket = null;
        }

        Log($"[photo-booth] socket ended dropped={(dropped ? 1 : 0)} why={why ?? "-"}");
        Ended?.Invoke(dropped);
        _ = Task.Run(async () =>
        {
            await line.CloseAsync().ConfigureAwait(false);
            await line.DisposeAsync().ConfigureAwait(false);
        });
    }

    private void Log(string line) => parts.Log?.Invoke(line);

    /// <summary>A frame of the booth's own: its type and its fields, leaving out those with no value.</summary>
    private static string Frame(string type, Dictionary<string, object?> fields)
    {
        fields["type"] = type;
        return System.Text.Json.JsonSerializer.Serialize(fields.Where(field => field.Value is not null)
            .ToDictionary(field => field.Key, field => field.Value));
    }
}
