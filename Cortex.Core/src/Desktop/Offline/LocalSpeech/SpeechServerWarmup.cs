namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Keeps the speech server's model loaded while Work offline is on: it warms the server over the
/// shared line when the server comes up, when it answers again after failing to, and every
/// <see cref="Every"/> after that, never while a Talk call runs on this PC (the call holds the
/// server) and never while local speech is off (no address).
/// </summary>
public sealed class SpeechServerWarmup(
    Func<Uri?> address,
    SpeechServerLine line,
    Func<bool> talkCallOnThisPc,
    Action<string> log,
    TimeProvider? time = null) : IDisposable
{
    /// <summary>How often the server is warmed while nothing else happens.</summary>
    public static readonly TimeSpan Every = TimeSpan.FromMinutes(4);

    private readonly TimeProvider time = time ?? TimeProvider.System;
    private readonly CancellationTokenSource stop = new();
    private Func<bool>? wanted;
    private bool? answered;

    /// <summary>Starts warming every <see cref="Every"/> while <paramref name="workOffline"/> says so.</summary>
    public void KeepWarm(Func<bool> workOffline)
    {
        wanted = workOffline;
        _ = LoopAsync();
    }

    /// <summary>The speech server came up: it is warmed at once.</summary>
    public void ServerUp() => Warm("server_up");

    /// <summary>A check heard the server answer or not; answering again after not answering warms it.</summary>
    public void Heard(bool answers)
    {
        var before = answered;
        answered = answers;
        if (answers && before == false)
        {
            Warm("answers_again");
        }
    }

    private async Task LoopAsync()
    {
        try
        {
            while (true)
            {
                await Task.Delay(Every, time, stop.Token).ConfigureAwait(false);
                // A server known not to answer is left alone until it answers again.
                if (answered != false)
                {
                    Warm("keep_warm");
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Disposed.
        }
    }

    private void Warm(string why)
    {
        if (wanted?.Invoke() != true || talkCallOnThisPc() || address() is not { } server)
        {
            return;
        }
        log("[speech-server] warming why=" + why);
        _ = line.WarmAsync(server, log);
    }

    public void Dispose()
    {
        stop.Cancel();
        stop.Dispose();
    }
}
