using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Dictation's words from the Flux speech server on this PC: each press opens the server's
/// turn-based listening socket (<c>/v2/listen</c>, 16 kHz linear PCM, the press's keyterms), streams
/// the microphone in and reads the <c>TurnInfo</c> events out. An <c>EndOfTurn</c> closes a stretch
/// of words; finishing sends <c>CloseStream</c> and waits for the server to close.
/// </summary>
public sealed class LocalFluxSpeech(Func<Uri> url, Action<string>? log = null) : IPushToTalkSpeech
{
    /// <summary>The model the speech server is asked for.</summary>
    public const string Model = "flux-general-en";

    /// <summary>The rate of the audio sent, in samples a second.</summary>
    public const int SampleRate = 16000;

    private readonly Action<string> log = log ?? (_ => { });

    public string Name => "local";

    public async Task<IPushToTalkHearing> OpenAsync(IReadOnlyList<string> keyterms, CancellationToken ct)
    {
        var address = ListenAddress(url(), keyterms);
        var socket = new ClientWebSocket();
        try
        {
            await socket.ConnectAsync(address, ct).ConfigureAwait(false);
        }
        catch
        {
            socket.Dispose();
            throw;
        }
        log($"[ptt] local hearing open server={address.Authority} keyterms={keyterms.Count}");
        return new Hearing(socket, log);
    }

    /// <summary>The listening socket's address on the server at <paramref name="server"/>: its ws form,
    /// path <c>/v2/listen</c>, and the model, encoding, rate and each keyterm as the query.</summary>
    public static Uri ListenAddress(Uri server, IReadOnlyList<string> keyterms)
    {
        var query = new StringBuilder($"model={Model}&encoding=linear16&sample_rate={SampleRate}");
        foreach (var term in keyterms)
        {
            query.Append("&keyterm=").Append(Uri.EscapeDataString(term));
        }
        var builder = new UriBuilder(server)
        {
            Scheme = server.Scheme is "https" or "wss" ? "wss" : "ws",
            Path = "/v2/listen",
            Query = query.ToString(),
        };
        // UriBuilder keeps the scheme's default port out of the address, as the server expects.
        if (server.IsDefaultPort) builder.Port = -1;
        return builder.Uri;
    }

    /// <summary>One press over one socket: audio goes in through a queue, events come out of a read loop.</summary>
    private sealed class Hearing : IPushToTalkHearing
    {
        private readonly ClientWebSocket socket;
        private readonly Action<string> log;
        private readonly PushToTalkWords words = new();
        private readonly Channel<ReadOnlyMemory<byte>> audio = Channel.CreateUnbounded<ReadOnlyMemory<byte>>(
            new UnboundedChannelOptions { SingleReader = true });
        private readonly CancellationTokenSource stop = new();
        private readonly Task sending;
        private readonly Task reading;

        public Hearing(ClientWebSocket socket, Action<string> log)
        {
            this.socket = socket;
            this.log = log;
            sending = SendLoopAsync();
            reading = ReadLoopAsync();
        }

        public event Action<string>? Heard;

        public void Send(ReadOnlyMemory<byte> pcm) => audio.Writer.TryWrite(pcm.ToArray());

        public async Task<string> FinishAsync(CancellationToken ct)
        {
            audio.Writer.TryComplete();
            try
            {
                // The send loop says CloseStream once the last frame is out; the server then closes.
                await sending.WaitAsync(ct).ConfigureAwait(false);
                await reading.WaitAsync(ct).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                log("[ptt] local hearing ended without its last words");
            }
            return words.All;
        }

        private async Task SendLoopAsync()
        {
            try
            {
                await foreach (var frame in audio.Reader.ReadAllAsync(stop.Token).ConfigureAwait(false))
                {
                    await socket.SendAsync(frame, WebSocketMessageType.Binary, true, stop.Token).ConfigureAwait(false);
                }
                var close = Encoding.UTF8.GetBytes("{\"type\":\"CloseStream\"}");
                await socket.SendAsync(close, WebSocketMessageType.Text, true, stop.Token).ConfigureAwait(false);
            }
            catch (Exception error) when (error is WebSocketException or OperationCanceledException or ObjectDisposedException)
            {
                // The socket went away; the read loop has seen it too.
            }
        }

        private async Task ReadLoopAsync()
        {
            var buffer = new byte[16 * 1024];
            var message = new MemoryStream();
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    var received = await socket.ReceiveAsync(buffer, stop.Token).ConfigureAwait(false);
                    if (received.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    message.Write(buffer, 0, received.Count);
                    if (!received.EndOfMessage)
                    {
                        continue;
                    }
                    // An error from the server ends the hearing with the stretches it finished.
                    if (received.MessageType == WebSocketMessageType.Text
                        && !OnText(Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length)))
                    {
                        break;
                    }
                    message.SetLength(0);
                }
            }
            catch (Exception error) when (error is WebSocketException or OperationCanceledException or ObjectDisposedException)
            {
                log("[ptt] local hearing closed error=" + error.GetType().Name);
            }
        }

        /// <summary>Takes one event in; false when it is the server's error.</summary>
        private bool OnText(string text)
        {
            JsonNode? frame;
            try
            {
                frame = JsonNode.Parse(text);
            }
            catch (System.Text.Json.JsonException)
            {
                return true;
            }
            switch (frame?["type"]?.GetValue<string>())
            {
                case "TurnInfo":
                    var transcript = frame["transcript"]?.GetValue<string>() ?? "";
                    var final = frame["event"]?.GetValue<string>() == "EndOfTurn";
                    // Kept whether or not anyone listens: offline listening reads the words when the hearing ends.
                    var heard = words.Hear(transcript, final);
                    Heard?.Invoke(heard);
                    break;
                case "Error":
                    log("[ptt] local hearing error code=" + (frame["code"]?.ToString() ?? "-"));
                    // The stretch still being heard is not kept: the hearing ends with the finished ones.
                    words.Hear("", final: false);
                    return false;
            }
            return true;
        }

        public async ValueTask DisposeAsync()
        {
            audio.Writer.TryComplete();
            if (socket.State == WebSocketState.Open)
            {
                try
                {
                    using var wait = new CancellationTokenSource(TimeSpan.FromSeconds(1));
                    await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, wait.Token).ConfigureAwait(false);
                }
                catch (Exception error) when (error is WebSocketException or OperationCanceledException)
                {
                    // Already gone.
                }
            }
            stop.Cancel();
            await Task.WhenAll(sending, reading).ConfigureAwait(false);
            socket.Dispose();
            stop.Dispose();
        }
    }
}
