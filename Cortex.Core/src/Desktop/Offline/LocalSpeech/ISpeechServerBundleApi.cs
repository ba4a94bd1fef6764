using Cortex.Wire.SpeechServer;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The cloud's side of the speech server download: which bundle to get, and its reports.</summary>
public interface ISpeechServerBundleApi
{
    /// <summary>The bundle for this PC; throws <see cref="SpeechServerBundleRefused"/> when refused.</summary>
    Task<SpeechServerBundle> BundleAsync(CancellationToken ct);

    /// <summary>Reports a step of the download.</summary>
    Task PostAsync(SpeechServerDownloadEventRequest sent, CancellationToken ct);
}
