namespace Cortex.Core.Features.Uploads;

/// <summary>
/// One upload as the app's features make it: the file goes up through <see cref="UploadsService"/>,
/// and a failed upload reads as no address (logged) rather than an exception.
/// </summary>
public sealed class UploadFlow(UploadsService uploads, Action<string>? log = null)
{
    public async Task<Uri?> UploadAsync(ReadOnlyMemory<byte> bytes, string filename, string contentType, CancellationToken ct)
    {
        try
        {
            return await uploads.UploadAsync(bytes, filename, contentType, ct).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is HttpRequestException or System.Text.Json.JsonException or UriFormatException)
        {
            log?.Invoke($"[uploads] {filename} failed: {ex.Message}");
            return null;
        }
    }
}
