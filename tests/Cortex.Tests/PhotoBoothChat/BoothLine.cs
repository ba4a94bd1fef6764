using System.Text.Json;
using Cortex.Core.Voice;

namespace Cortex.Tests.PhotoBoothChat;

/// <summary>
/// The local speech endpoint's voice socket, stood in: it keeps what the booth sends and lets a
/// test speak the endpoint's frames back, play voice, or drop the line.
/// </summary>
sealed class BoothLine : IVoiceSocket
{
    public event Action<string>? TextReceived;

    public event Action<byte[]>? BinaryReceived;

    public event Action<string?>? Closed;

    /// <summary>Whether the endpoint refuses the connection.</summary>
    public bool Refuses { get; init; }

    public Uri? Url { get; private set; }

    public List<string> Sent { get; } = [];

    public int AudioFrames { get; private set; }

    public byte[] LastAudio { get; private set; } = [];

    public bool IsClosed { get; private set; }

    /// <summary>The "type" of each frame the booth sent, in order.</summary>
    public IEnumerable<string> Types => Sent.Select(frame => JsonDocument.Parse(frame).RootElement.GetProperty("type").GetString()!);

    public Task ConnectAsync(Uri url, IReadOnlyDictionary<string, string> headers, CancellationToken ct)
    {
        if (Refuses) throw new IOException("connection refused");
        Url = url;
        return Task.CompletedTask;
    }

    public Task SendTextAsync(string text, CancellationToken ct = default)
    {
        Sent.Add(text);
        return Task.CompletedTask;
    }

    public Task SendBinaryAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct = default)
    {
        AudioFrames++;
        LastAudio = bytes.ToArray();
        return Task.CompletedTask;
    }

    public Task CloseAsync()
    {
        IsClosed = true;
        return Task.CompletedTask;
    }

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;

    public void Say(object frame) => TextReceived?.Invoke(JsonSerializer.Serialize(frame));

    public void Voice(byte[] pcm) => BinaryReceived?.Invoke(pcm);

    public void Drop(string why) => Closed?.Invoke(why);
}
