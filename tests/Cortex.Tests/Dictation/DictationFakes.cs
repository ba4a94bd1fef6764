using System.Diagnostics;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using Cortex.Core.Audio;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.Voice;

namespace Cortex.Tests.Dictation;

/// <summary>The Flux speech server on this PC, stood in on 127.0.0.1: every audio frame is answered
/// with "hello" still being heard; CloseStream is answered with the finished turn (an error when it
/// <see cref="Errs"/>), then the server closes.</summary>
sealed class FluxServer : IAsyncDisposable
{
    readonly HttpListener listener = new();
    readonly CancellationTokenSource stop = new();

    /// <summary>
    /// The constructor listens at once on a free loopback port and serves in the background until
    /// disposed.
    /// </summary>
    public FluxServer()
    {
        Url = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        listener.Prefixes.Add(Url.ToString());
        listener.Start();
        _ = Task.Run(ServeAsync);
    }

    public Uri Url { get; }
    public string? Query { get; private set; }
    /// <summary>
    /// Frames is a field so concurrent connections can bump it with Interlocked.
    /// </summary>
    public int Frames;
    /// <summary>
    /// Errs is init-only, so whether a turn ends in an error is fixed for each server.
    /// </summary>
    public bool Errs { get; init; }

    async Task ServeAsync()
    {
        // GetContextAsync throws once the listener closes, and that ends this loop.
        while (!stop.IsCancellationRequested)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => TurnAsync(context));
        }
    }

    async Task TurnAsync(HttpListenerContext context)
    {
        // Only WebSocket requests to /v2/listen are served; anything else gets 404.
        if (!context.Request.IsWebSocketRequest || context.Request.Url!.AbsolutePath != "/v2/listen")
        {
            context.Response.StatusCode = 404;
            context.Response.Close();
            return;
        }
        // Keeps the unescaped query of the latest connection so tests can check the parameters
        // sent.
        Query = Uri.UnescapeDataString(context.Request.Url.Query);
        var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
        var buffer = new byte[64 * 1024];
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                var got = await socket.ReceiveAsync(buffer, stop.Token);
                // A close from the client ends the loop without a reply.
                if (got.MessageType == WebSocketMessageType.Close) break;
                if (got.MessageType == WebSocketMessageType.Binary)
                {
                    Interlocked.Increment(ref Frames);
                    // Each binary frame is counted and answered with an interim update reading
                    // hello.
                    await Say(socket, """{"type":"TurnInfo","event":"Update","transcript":"hello"}""");
                }
                else if (Encoding.UTF8.GetString(buffer, 0, got.Count).Contains("CloseStream"))
                {
                    // Any text containing CloseStream ends the turn: the final transcript or an
                    // error, then the server closes its output.
                    await Say(socket, Errs ? """{"type":"Error","code":"INTERNAL"}""" : """{"type":"TurnInfo","event":"EndOfTurn","transcript":"hello world"}""");
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, stop.Token);
                    break;
                }
            }
        }
        catch (Exception e) when (e is WebSocketException or OperationCanceledException or HttpListenerException)
        {
            // The press went away.
        }
    }

    /// <summary>
    /// Sends use stop's token, so disposal cancels pending sends.
    /// </summary>
    Task Say(WebSocket socket, string json) =>
        socket.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, stop.Token);

    public ValueTask DisposeAsync()
    {
        // Cancelling first ends the receive loops and sends; closing the listener then ends
        // GetContextAsync.
        stop.Cancel();
        listener.Close();
        return ValueTask.CompletedTask;
    }
}

/// <summary>The PC's own sound, as the loopback captures it.</summary>
sealed class FakeSystemAudio : ISystemAudioSource
{
    public event Action<ReadOnlyMemory<byte>, double>? Captured;
    public Task StartAsync(CancellationToken ct) => Task.CompletedTask;
    public Task StopAsync() => Task.CompletedTask;
    /// <summary>
    /// Raises Captured with a zeroed buffer of the given size and the given level; with no handler
    /// nothing happens.
    /// </summary>
    public void Say(int bytes, double level) => Captured?.Invoke(new byte[bytes], level);
    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}

/// <summary>The desktop: which app is in front, its keyboard and the clipboard.</summary>
sealed class FakeHands : IHandsFront, IHandsKeyboard, IHandsClipboard
{
    /// <summary>
    /// Notepad is in front by default; set this to null for no front app.
    /// </summary>
    public string? Front { get; set; } = "notepad";
    public bool TypingRefused { get; set; }
    public bool ClipboardRefused { get; set; }
    public List<string> Typed { get; } = [];
    public List<string> Copied { get; } = [];

    public string? FrontApp() => Front;

    public Task<bool> TypeAsync(string text, CancellationToken ct)
    {
        // A refused type returns false and records nothing. Otherwise the text is added under a
        // lock on the list.
        if (TypingRefused) return Task.FromResult(false);
        lock (Typed) Typed.Add(text);
        return Task.FromResult(true);
    }

    public bool CopyText(string text)
    {
        if (ClipboardRefused) return false;
        lock (Copied) Copied.Add(text);
        return true;
    }
}

/// <summary>The head's call page and the other microphone holders: nothing is up.</summary>
sealed class NoCall : IPushToTalkCall
{
    /// <summary>
    /// Every holder reports off, so push-to-talk finds no call or listener using the microphone.
    /// </summary>
    public bool IsUp => false;
    public bool IsMuted => false;
    public void SetMicMuted(bool muted) { }
    public bool OfflineCommandsOn => false;
    public void StopOfflineCommands() { }
    public bool MeetingRecording => false;
    public bool CodingTourListens => false;
    public bool BoothListens => false;
}

/// <summary>The voice service's dictation; Work offline is on in these tests, so it is never asked.</summary>
sealed class UnreachableCloud : IPushToTalkSpeech
{
    public string Name => "cloud";
    /// <summary>
    /// The throw expression makes OpenAsync throw at call time instead of returning a faulted task.
    /// </summary>
    public Task<IPushToTalkHearing> OpenAsync(IReadOnlyList<string> keyterms, CancellationToken ct) =>
        throw new HttpRequestException("the voice service is not reachable from a test");
}

/// <summary>Where a meeting's note file would go.</summary>
sealed class FakeNotes : IOfflineActions
{
    public List<(string Title, string Text)> Saved { get; } = [];
    /// <summary>
    /// AddEvent always refuses; SaveNote records under a lock and always reports success.
    /// </summary>
    public bool AddEvent(Cortex.Core.Calendars.CalendarEvent calendarEvent) => false;
    public bool SaveNote(string title, string text) { lock (Saved) Saved.Add((title, text)); return true; }
}
