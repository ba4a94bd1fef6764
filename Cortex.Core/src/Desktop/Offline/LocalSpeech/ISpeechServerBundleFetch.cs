namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Gets the bundle's bytes from its address.</summary>
public interface ISpeechServerBundleFetch
{
    /// <summary>Opens the bundle at <paramref name="url"/> from byte <paramref name="from"/> on.</summary>
    Task<SpeechServerFetch> OpenAsync(Uri url, long from, CancellationToken ct);
}
