namespace Cortex.Core.Voice;

/// <summary>Uploads an image for a call to look at, handing back where it landed, or null when it did not.</summary>
public sealed class ScreenUploader(Func<ReadOnlyMemory<byte>, string, CancellationToken, Task<Uri?>> upload)
{
    public Task<Uri?> UploadAsync(ReadOnlyMemory<byte> jpeg, string filename, CancellationToken ct) =>
        upload(jpeg, filename, ct);
}
