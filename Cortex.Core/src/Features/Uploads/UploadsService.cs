using Cortex.Core.Net;

namespace Cortex.Core.Features.Uploads;

/// <summary>The account's uploads API: a file goes up and comes back as the address it is kept at.</summary>
public sealed class UploadsService(ApiClient api)
{
    private const string Path = "v1/uploads";

    private sealed record Uploaded(string Url);

    /// <summary>Uploads one file; a failed status throws <see cref="HttpRequestException"/>.</summary>
    public async Task<Uri> UploadAsync(ReadOnlyMemory<byte> bytes, string filename, string contentType, CancellationToken ct)
    {
        var body = new { filename, content_type = contentType, data = Convert.ToBase64String(bytes.Span) };
        var uploaded = await api.PostAsync<Uploaded>(Path, body, ct).ConfigureAwait(false);
        return new Uri(uploaded.Url);
    }
}
