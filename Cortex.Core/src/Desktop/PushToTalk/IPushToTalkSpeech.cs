namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>One way Dictation turns speech into words: the speech server on this PC or the voice
/// service. Each press opens a hearing of its own.</summary>
public interface IPushToTalkSpeech
{
    /// <summary>The way's short name for the log ("local", "cloud").</summary>
    string Name { get; }

    /// <summary>Opens a hearing biased toward <paramref name="keyterms"/>; throws when the way can't be
    /// reached.</summary>
    Task<IPushToTalkHearing> OpenAsync(IReadOnlyList<string> keyterms, CancellationToken ct);
}
