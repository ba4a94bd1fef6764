using System.Net;
using System.Net.Http.Headers;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Tests.PhotoBooth;


/// <summary>
/// The network, faked: serves files by URL (honouring a byte range), or a status for every
/// request; holds each answer until <see cref="Gate"/> is released when one is set.
/// </summary>
internal sealed class FakeServer : HttpMessageHandler
{
    public Dictionary<Uri, byte[]> Files { get; } = [];
    public HttpStatusCode? Status { get; init; }
    public TaskCompletionSource? Gate { get; init; }
    public List<RangeHeaderValue?> Ranges { get; } = [];

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken stop)
    {
        Ranges.Add(request.Headers.Range);
        if (Gate is { } gate) { await gate.Task.WaitAsync(stop); }
        if (Status is { } status) { return new HttpResponseMessage(status); }
        var bytes = Files[request.RequestUri!];
        var from = request.Headers.Range?.Ranges.First().From ?? 0;
        return new HttpResponseMessage(from > 0 ? HttpStatusCode.PartialContent : HttpStatusCode.OK)
        {
            Content = new ByteArrayContent(bytes[(int)from..]),
        };
    }
}

/// <summary>A temporary folder holding two booth files, with the server that serves them.</summary>
internal sealed class BoothFolder : IDisposable
{
    public BoothFolder(FakeServer? server = null)
    {
        Root = Directory.CreateTempSubdirectory("cortex-booth-").FullName;
        Server = server ?? new FakeServer();
        Files =
        [
            new(new Uri("https://models.test/booth.bin"), Path.Combine(Root, "booth.bin"), 3_000),
            new(new Uri("https://models.test/proj.bin"), Path.Combine(Root, "proj.bin"), 1_000),
        ];
        foreach (var file in Files)
        {
            Server.Files[file.Url] = Enumerable.Range(0, (int)file.Bytes).Select(i => (byte)i).ToArray();
        }
    }

    public string Root { get; }
    public FakeServer Server { get; }
    public IReadOnlyList<PhotoBoothFile> Files { get; }

    public PhotoBoothDownloads Downloads(bool online = true, long? free = null)
        => new(new HttpClient(Server), Files, [], () => online, _ => free);

    public void Dispose() => Directory.Delete(Root, recursive: true);
}

