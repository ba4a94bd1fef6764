namespace Cortex.Core.Desktop.Offline;

/// <summary>Makes out the words of one spoken command on this computer.</summary>
public interface IOfflineRecognizer
{
    /// <summary>
    /// The words in one utterance of 16 kHz 16-bit mono PCM in <paramref name="language"/>, or null
    /// when none were made out.
    /// </summary>
    Task<string?> RecognizeAsync(ReadOnlyMemory<byte> pcm, string language, CancellationToken ct);
}
