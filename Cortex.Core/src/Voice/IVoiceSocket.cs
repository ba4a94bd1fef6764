namespace Cortex.Core.Voice;

/// <summary>
/// One WebSocket to the voice agent: JSON text frames and binary audio both ways. Received frames
/// and the close are raised from the socket's own receive loop.
/// </summary>
public interface IVoiceSocket : IAsyncDisposable
{
    event Action<string>? TextReceived;

    event Action<byte[]>? BinaryReceived;

    /// <summary>Raised once when the socket closes, with why when it did not close cleanly.</summary>
    event Action<string?>? Closed;

    /// <summary>Opens the socket, with the headers the agent reads (the session's token).</summary>
    Task ConnectAsync(Uri url, IReadOnlyDictionary<string, string> headers, CancellationToken ct);

    Task SendTextAsync(string text, CancellationToken ct = default);

    Task SendBinaryAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct = default);

    /// <summary>Closes cleanly; a socket never opened or already closed is left alone.</summary>
    Task CloseAsync();
}
