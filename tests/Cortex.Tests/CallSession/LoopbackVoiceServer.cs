using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;

namespace Cortex.Tests.CallSession;

/// <summary>
/// The assistant's voice service, stood in on 127.0.0.1: POST /v1/voice/sessions mints a session,
/// /agent takes the call's WebSocket with that session's token. It says ready on the start frame,
/// answers a typed line with a reply, and closes on the end frame. Tests push any other frame.
/// </summary>
sealed class LoopbackVoiceServer : IAsyncDisposable
{
    public const string Token = "tok-1";

    private readonly HttpListener _listener = new();
    private readonly CancellationTokenSource _stop = new();
    private readonly SemaphoreSlim _sending = new(1, 1);
    private WebSocket? _socket;
    private int _binary;

    public LoopbackVoiceServer()
    {
        var port = FreePort();
        Base = new Uri($"http://127.0.0.1:{port}/");
        Agent = new Uri($"ws://127.0.0.1:{port}/agent");
        _listener.Prefixes.Add(Base.ToString());
        _listener.Start();
        _ = Task.Run(ServeAsync);
    }

    public Uri Base { get; }

    public Uri Agent { get; }

    /// <summary>Whether a mint fails with a 500.</summary>
    public bool MintFails { get; set; }

    /// <summary>Every text frame the client sent, in order.</summary>
    public ConcurrentQueue<string> Received { get; } = new();

    /// <summary>How many audio frames came up.</summary>
    public int AudioFrames => Volatile.Read(ref _binary);

    public int Mints;

    /// <summary>The "type" of each frame received.</summary>
    public IReadOnlyList<string> Types => Received.Select(frame => JsonDocument.Parse(frame).RootElement.GetProperty("type").GetString()!).ToArray();

    public JsonElement Last(string type) =>
        Received.Select(frame => JsonDocument.Parse(frame).RootElement).Last(root => root.GetProperty("type").GetString() == type);

    /// <summary>Sends the client a frame.</summary>
    public async Task SendAsync(object frame)
    {
        var bytes = JsonSerializer.SerializeToUtf8Bytes(frame);
        await _sending.WaitAsync();
        try
        {
            await _socket!.SendAsync(bytes, WebSocketMessageType.Text, true, default);
        }
        finally
        {
            _sending.Release();
        }
    }

    /// <summary>Drops the line with the server's error close, as a failing service would.</summary>
    public Task DropAsync() => _socket!.CloseOutputAsync(WebSocketCloseStatus.InternalServerError, "gone", default);

    private async Task ServeAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => HandleAsync(context));
        }
    }

    private async Task HandleAsync(HttpListenerContext context)
    {
        if (context.Request.Url!.AbsolutePath == "/v1/voice/sessions")
        {
            Interlocked.Increment(ref Mints);
            context.Response.StatusCode = MintFails ? 500 : 200;
            if (!MintFails)
            {
                var body = Encoding.UTF8.GetBytes($$"""{"session_id":"s-{{Mints}}","token":"{{Token}}","guest":false}""");
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(body);
            }
            context.Response.Close();
            return;
        }

        if (!context.Request.IsWebSocketRequest || context.Request.Headers["Authorization"] != "Bearer " + Token)
        {
            context.Response.StatusCode = 401;
            context.Response.Close();
            return;
        }

        var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
        _socket = socket;
        var buffer = new byte[64 * 1024];
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                var result = await socket.ReceiveAsync(buffer, _stop.Token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", default);
                    return;
                }
                if (result.MessageType == WebSocketMessageType.Binary)
                {
                    Interlocked.Increment(ref _binary);
                    continue;
                }

                var text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                Received.Enqueue(text);
                var frame = JsonDocument.Parse(text).RootElement;
                switch (frame.GetProperty("type").GetString())
                {
                    case "start":
                        await SendAsync(new { type = "ready", session_id = "s-1" });
                        break;
                    case "text_input":
                        await SendAsync(new { type = "agent_text", id = "r" + Received.Count, text = "You said: " + frame.GetProperty("text").GetString() });
                        await SendAsync(new { type = "agent_done", id = "r" + Received.Count });
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _socket?.Abort();
        _listener.Close();
        return ValueTask.CompletedTask;
    }
}
