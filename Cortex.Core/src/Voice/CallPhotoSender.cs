namespace Cortex.Core.Voice;

/// <summary>
/// Sends a photo into a live call: uploads it, keeps a copy where the device keeps pictures and
/// shows that copy, then points the agent at the upload.
/// </summary>
public sealed class CallPhotoSender(
    ScreenUploader uploader,
    CallEngine engine,
    Func<ReadOnlyMemory<byte>, string, string?> keep,
    Action<string> show,
    Action<string>? log)
{
    /// <summary>Unavailable outside a live call; Failed when the upload does not land.</summary>
    public async Task<CallPhotoOutcome> SendAsync(ReadOnlyMemory<byte> jpeg, string filename, CancellationToken ct)
    {
        if (engine.State.Phase != CallPhase.Live) return CallPhotoOutcome.Unavailable;

        Uri? uploaded;
        try
        {
            uploaded = await uploader.UploadAsync(jpeg, filename, ct).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            log?.Invoke("[call] photo upload failed: " + ex.Message);
            uploaded = null;
        }
        if (uploaded is null) return CallPhotoOutcome.Failed;

        if (keep(jpeg, filename) is { } path) show(path);
        return engine.SendImage(uploaded, filename) ? CallPhotoOutcome.Sent : CallPhotoOutcome.Failed;
    }
}
