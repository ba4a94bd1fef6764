/*
 * Supplies the cloud API, the bundle host and the scratch data for the speech-server tests, all in
 * memory except the folders. Bundle hashes the same bytes that Zip built, so a rig that serves
 * those bytes passes the digest check unless a test alters the digest.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Wire.SpeechServer;

namespace Cortex.Tests.SpeechServer;

/// <summary>The cloud: hands out one bundle (or throws), and keeps the reports it gets.</summary>
sealed class FakeApi(Func<SpeechServerBundle> bundle) : ISpeechServerBundleApi
{
    public List<SpeechServerDownloadEventRequest> Sent { get; } = [];

    /// <summary>
    /// The factory runs on every call. Because the method is not async, a throwing factory throws
    /// from the call itself instead of returning a faulted task.
    /// </summary>
    public Task<SpeechServerBundle> BundleAsync(CancellationToken ct) => Task.FromResult(bundle());

    public Task PostAsync(SpeechServerDownloadEventRequest sent, CancellationToken ct)
    {
        // Adds are locked because reports may arrive on a different thread from the test's.
        lock (Sent) Sent.Add(sent);
        return Task.CompletedTask;
    }
}

/// <summary>The bundle's host, serving bytes from memory.</summary>
sealed class FakeFetch(byte[] bytes) : ISpeechServerBundleFetch
{
    /// <summary>
    /// The url is ignored. The stream starts at offset from, as a resumed read would, while the
    /// reported length is always the full array's.
    /// </summary>
    public Task<SpeechServerFetch> OpenAsync(Uri url, long from, CancellationToken ct)
        => Task.FromResult(new SpeechServerFetch(SpeechServerFetchAnswer.Served, new MemoryStream(bytes[(int)from..]), bytes.Length, 200, null));
}

/// <summary>A scratch folder, and a speech server bundle zipped in memory.</summary>
static class SpeechServerScratch
{
    public static string Fresh()
    {
        var folder = Path.Combine(Path.GetTempPath(), "cortex-speech-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static byte[] Zip(string version)
    {
        using var memory = new MemoryStream();
        // The archive must be disposed before ToArray, because the zip's central directory is only
        // written on dispose.
        using (var zip = new ZipArchive(memory, ZipArchiveMode.Create))
        {
            // Entries sit under an olympus folder, so extracting gives one folder holding the
            // manifest and the launch script that the download test looks for. The $$ prefix keeps
            // single braces as literal JSON.
            Entry(zip, "olympus/MANIFEST.json", $$"""{ "version": "{{version}}", "licensed": true, "separate_models": true, "ryzen_ai": "1.8.0" }""");
            Entry(zip, "olympus/olympus-local.cmd", "@echo off");
        }
        return memory.ToArray();
    }

    /// <summary>
    /// Sha256 is the uppercase hex SHA-256 of exactly the bytes passed in, and Size is their
    /// length.
    /// </summary>
    public static SpeechServerBundle Bundle(string version, byte[] zip) => new()
    {
        Version = version,
        Sha256 = Convert.ToHexString(SHA256.HashData(zip)),
        Size = zip.Length,
        Url = "https://bundles.example/olympus.zip",
        ExpiresAt = DateTimeOffset.UtcNow.AddDays(1).ToString("O"),
    };

    static void Entry(ZipArchive zip, string name, string text)
    {
        using var writer = new StreamWriter(zip.CreateEntry(name).Open());
        writer.Write(text);
    }
}
