namespace Cortex.Core.Voice;

/// <summary>
/// Shows the call what the person is looking at: pictures the front window, uploads it and points
/// the agent at it, once (a look) or again every few seconds while the picture changes (a
/// broadcast, until stopped or the call is no longer live).
/// </summary>
public sealed class ScreenLook(
    IWindowCapturer capturer,
    ScreenUploader uploader,
    CallEngine engine,
    TimeProvider? time,
    Action<string> log,
    Action<ReadOnlyMemory<byte>, string> keep)
{
    /// <summary>The largest picture sent, on either side.</summary>
    public const int MaxSide = 1568;

    /// <summary>How often a broadcast looks again.</summary>
    public static readonly TimeSpan BroadcastInterval = TimeSpan.FromSeconds(3);

    private readonly TimeProvider _time = time ?? TimeProvider.System;
    private readonly object _gate = new();
    private CancellationTokenSource? _broadcast;

    /// <summary>Whether a broadcast is running.</summary>
    public bool Broadcasting
    {
        get { lock (_gate) return _broadcast is not null; }
    }

    /// <summary>
    /// Pictures the front window once, keeps the picture and sends it into the call. The answer
    /// says what happened: "sent", "nothing_in_front", "upload_failed" or "not_live".
    /// </summary>
    public async Task<string> LookAsync(CancellationToken ct)
    {
        if (engine.State.Phase != CallPhase.Live) return "not_live";
        var jpeg = await capturer.CaptureAsync(MaxSide, MaxSide, ct).ConfigureAwait(false);
        if (jpeg is null) return "nothing_in_front";
        var filename = FileName();
        var sent = await SendAsync(jpeg, filename, ct).ConfigureAwait(false);
        if (sent) keep(jpeg, filename);
        return sent ? "sent" : "upload_failed";
    }

    /// <summary>
    /// Starts looking every <see cref="BroadcastInterval"/> and sending each picture that differs
    /// from the last; false when one runs already or the call is not live.
    /// </summary>
    public bool StartBroadcast()
    {
        if (engine.State.Phase != CallPhase.Live) return false;
        CancellationTokenSource running;
        lock (_gate)
        {
            if (_broadcast is not null) return false;
            running = _broadcast = new CancellationTokenSource();
        }
        _ = BroadcastAsync(running);
        log("[look] broadcast started");
        return true;
    }

    /// <summary>Stops a running broadcast; false when none ran.</summary>
    public bool StopBroadcast()
    {
        CancellationTokenSource? running;
        lock (_gate)
        {
            running = _broadcast;
            _broadcast = null;
        }
        if (running is null) return false;
        running.Cancel();
        log("[look] broadcast stopped");
        return true;
    }

    private async Task BroadcastAsync(CancellationTokenSource running)
    {
        byte[]? last = null;
        try
        {
            while (!running.IsCancellationRequested && engine.State.Phase == CallPhase.Live)
            {
                var jpeg = await capturer.CaptureAsync(MaxSide, MaxSide, running.Token).ConfigureAwait(false);
                if (jpeg is not null && (last is null || !jpeg.AsSpan().SequenceEqual(last)))
                {
                    if (await SendAsync(jpeg, FileName(), running.Token).ConfigureAwait(false)) last = jpeg;
                }
                await Task.Delay(BroadcastInterval, _time, running.Token).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            log("[look] broadcast failed: " + e.Message);
        }
        finally
        {
            bool ours;
            lock (_gate)
            {
                ours = _broadcast == running;
                if (ours) _broadcast = null;
            }
            // One StopBroadcast took is cancelled there, maybe after this ends, so it is left undisposed.
            if (ours) running.Dispose();
        }
    }

    private async Task<bool> SendAsync(byte[] jpeg, string filename, CancellationToken ct)
    {
        Uri? uploaded;
        try
        {
            uploaded = await uploader.UploadAsync(jpeg, filename, ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            log("[look] upload failed: " + e.Message);
            return false;
        }
        return uploaded is not null && engine.SendImage(uploaded, filename);
    }

    private string FileName() => $"screen-{_time.GetUtcNow():yyyyMMdd-HHmmss-fff}.jpg";
}
