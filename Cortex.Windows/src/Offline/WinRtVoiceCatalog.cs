using Cortex.Core.Voice;
using Windows.Media.SpeechSynthesis;

namespace Cortex.Windows.Offline;

/// <summary>The voices Windows has installed for speech synthesis, read through WinRT.</summary>
public sealed class WinRtVoiceCatalog : IOfflineVoiceCatalog
{
    private IReadOnlyList<OfflineVoice>? voices;

    public IReadOnlyList<OfflineVoice> Voices => voices ??= Read();

    public void Refresh() => voices = Read();

    private static IReadOnlyList<OfflineVoice> Read()
    {
        try
        {
            return SpeechSynthesizer.AllVoices
                .Select(voice => new OfflineVoice(voice.Id, voice.DisplayName, voice.Language))
                .ToList();
        }
        catch (Exception error) when (error is System.Runtime.InteropServices.COMException or TypeInitializationException or PlatformNotSupportedException)
        {
            // Speech synthesis is absent from this Windows (an N edition, a stripped image).
            return [];
        }
    }
}
