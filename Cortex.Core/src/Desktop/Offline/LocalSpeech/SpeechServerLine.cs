using System.Net.WebSockets;
using System.Text;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The app's one warming line to the speech server: a short listen of silence that gets the server's
/// model loaded before someone talks. One warm runs at a time, and a call or the booth stops it
/// before it takes the server for itself.
/// </summary>
public sealed class SpeechServerLine
{
    /// <summary>The line the whole app shares.</summary>
    public static SpeechServerLine Shared { get; } = new();

    /// <summary>How much silence one warm sends.</summary>
    public static readonly TimeSpan Silence = TimeSpan.FromMilliseconds(500);

    /// <summary>How long one warm may take from connecting to the server's close.</summary>
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private readonly object gate = new();
    private CancellationTokenSource? warming;

    /// <summary>Whether a warm is running now.</summary>
    public bool IsWarming
    {
        get { lock (gate) return warming is not null; }
    }

    /// <summary>Sends the speech server at <paramref name="server"/> a short listen of silence; false
    /// when a warm was already running, it was stopped, or the server could not be reached.</summary>
    public async Task<bool> WarmAsync(Uri server, Action<string> log)
    {
        var run = new CancellationTokenSource(Wait);
        lock (gate)
        {
            if (warming is not null)
            {
                run.Dispose();
                return false;
            }
            warming = run;
        }
        var started = Environment.TickCount64;
        try
        {
            using var socket = new ClientWebSocket();
            await socket.ConnectAsync(LocalFluxSpeech.ListenAddress(server, []), run.Token).ConfigureAwait(false);
            var frame = new byte[LocalFluxSpeech.SampleRate * 2 / 10];
            for (var sent = TimeSpan.Zero; sent < Silence; sent += TimeSpan.FromMilliseconds(100))
            {
                await socket.SendAsync(frame, WebSocketMessageType.Binary, true, run.Token).ConfigureAwait(false);
            }
            await socket.SendAsync(Encoding.UTF8.GetBytes("{\"type\":\"CloseStream\"}"), WebSocketMessageType.Text, true, run.Token)
                .ConfigureAwait(false);
            var buffer = new byte[4096];
            while (socket.State == WebSocketState.Open)
            {
                var received = await socket.ReceiveAsync(buffer, run.Token).ConfigureAwait(false);
                if (received.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
            }
            log($"[speech-server] warmed ms={Environment.TickCount64 - started}");
            return true;
        }
        catch (Exception error) when (error is WebSocketException or OperationCanceledException or HttpRequestException)
        {
            log($"[speech-server] warm ended error={error.GetType().Name} ms={Environment.TickCount64 - started}");
            return false;
        }
        finally
        {
            lock (gate)
            {
                warming = null;
            }
            run.Dispose();
        }
    }

    /// <summary>Stops a warm that is running, so the server is free for a call.</summary>
    public void StopWarming()
    {
        lock (gate)
        {
            warming?.Cancel();
        }
    }
}
