using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Settings;

/// <summary>
/// What the speech-server download row says beside its ring: whether a step without a ring
/// (getting the bundle, checking, unpacking, installing) is underway.
/// </summary>
public static class SpeechServerDownloadProgress
{
    extension(SpeechServerDownloadViewModel row)
    {
        /// <summary>True while a step that shows no ring is underway.</summary>
        public bool ShowsProgress => row.Step is SpeechServerDownloadStep.Preparing or SpeechServerDownloadStep.Verifying
            or SpeechServerDownloadStep.Unpacking or SpeechServerDownloadStep.Installing;
    }
}
