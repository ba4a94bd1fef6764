namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The offline model's files in <see cref="LocalModelStore"/>'s models folder (<c>&lt;id&gt;.gguf</c>), fetched
/// over HTTP from <paramref name="sources"/>. A download goes to a <c>.part</c> file first, picks up where an
/// earlier one stopped, and is moved into place once whole.
/// </summary>
public sealed class LocalModelDownloads(LocalModelStore store, IReadOnlyDictionary<string, Uri> sources, HttpClient http)
    : ILocalModelFiles
{
    /// <summary>What every GGUF file starts with.</summary>
    static readonly byte[] Magic = "GGUF"u8.ToArray();

    public bool IsPresent(LocalModel model) => File.Exists(PathOf(model));

    public async Task DownloadAsync(LocalModel model, IProgress<long> done, CancellationToken ct)
    {
        if (!sources.TryGetValue(model.Id, out var source))
            throw new InvalidOperationException($"no source for the model {model.Id}");
        var path = PathOf(model);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        var part = path + ".part";
        await PartFileDownload.FetchAsync(http, source, part, done.Report, ct).ConfigureAwait(false);
        File.Move(part, path, overwrite: true);
    }

    /// <summary>A damaged file is one that does not open as GGUF.</summary>
    public async Task<bool> VerifyAsync(LocalModel model, CancellationToken ct)
    {
        var path = PathOf(model);
        if (!File.Exists(path))
            return false;
        await using var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true);
        var head = new byte[Magic.Length];
        return await file.ReadAtLeastAsync(head, head.Length, throwOnEndOfStream: false, ct).ConfigureAwait(false) == head.Length
            && head.AsSpan().SequenceEqual(Magic);
    }

    public void Remove(LocalModel model)
    {
        if (File.Exists(PathOf(model)))
            store.DeleteModel(model.Id);
        File.Delete(PathOf(model) + ".part");
    }

    string PathOf(LocalModel model) => store.ModelPath(new LocalModelFile(model.Id, model.Id + ".gguf"));
}
