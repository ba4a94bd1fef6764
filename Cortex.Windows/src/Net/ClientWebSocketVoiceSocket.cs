using System.Net.WebSockets;
using System.Text;
using Cortex.Core.Voice;

namespace Cortex.Windows.Net;

/// <summary>
/// The voice agent's socket over <see cref="ClientWebSocket"/>: sends one at a time, a receive loop
/// that raises whole text and binary messages, keep-alive pings at the given interval, and one
/// Closed when the line ends.
/// </summary>
public sealed class ClientWebSocketVoiceSocket(TimeSpan? keepAlive = null, TimeSpan? pongDeadline = null) : IVoiceSocket
{
    private readonly ClientWebSocket _socket = new();
    private readonly SemaphoreSlim _sending = new(1, 1);
    private readonly CancellationTokenSource _stop = new();
    private int _closed;

    public event Action<string>? TextReceived;

    public event Action<byte[]>? BinaryReceived;

    public event Action<string?>? Closed;

    public async Task ConnectAsync(Uri url, IReadOnlyDictionary<string, string> headers, CancellationToken ct)
    {
        foreach (var (name, value) in headers) _socket.Options.SetRequestHeader(name, value);
        if (keepAlive is { } interval)
        {
            _socket.Options.KeepAliveInterval = interval;
            if (pongDeadline is { } deadline) _socket.Options.KeepAliveTimeout = deadline;
        }
        await _socket.ConnectAsync(url, ct).ConfigureAwait(false);
        _ = Task.Run(ReceiveAsync);
    }

    public Task SendTextAsync(string text, CancellationToken ct = default) =>
        SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, ct);

    public Task SendBinaryAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct = default) =>
        SendAsync(bytes, WebSocketMessageType.Binary, ct);

    private async Task SendAsync(ReadOnlyMemory<byte> bytes, WebSocketMessageType type, CancellationToken ct)
    {
        await _sending.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (_socket.State != WebSocketState.Open) return;
            await _socket.SendAsync(bytes, type, true, ct).ConfigureAwait(false);
        }
        finally
        {
            _sending.Release();
        }
    }

    private async Task ReceiveAsync()
    {
        var buffer = new byte[16 * 1024];
        var message = new MemoryStream();
        string? why = null;
        try
        {
            while (_socket.State == WebSocketState.Open)
            {
                var result = await _socket.ReceiveAsync(buffer, _stop.Token).ConfigureAwait(false);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    why = result.CloseStatus == WebSocketCloseStatus.NormalClosure ? null : result.CloseStatusDescription ?? "closed";
                    break;
                }
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage) continue;

                var bytes = message.ToArray();
                message.SetLength(0);
                if (result.MessageType == WebSocketMessageType.Text) TextReceived?.Invoke(Encoding.UTF8.GetString(bytes));
                else BinaryReceived?.Invoke(bytes);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (WebSocketException ex)
        {
            why = ex.Message;
        }
        if (Interlocked.Exchange(ref _closed, 1) == 0) Closed?.Invoke(why);
    }

    public async Task CloseAsync()
    {
        if (_socket.State is not (WebSocketState.Open or WebSocketState.CloseReceived)) return;
        Interlocked.Exchange(ref _closed, 1);
        try
        {
            using var within = new CancellationTokenSource(TimeSpan.FromSeconds(2));
            await _socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "bye", within.Token).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is WebSocketException or OperationCanceledException)
        {
        }
    }

    public ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _socket.Dispose();
        return ValueTask.CompletedTask;
    }
}
