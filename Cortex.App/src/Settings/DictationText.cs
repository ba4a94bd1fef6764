/*
 * Fixed strings for the dictation settings page, one per label, hint or explanation.
 */
namespace Cortex.App.Settings;

/// <summary>The dictation settings page's copy.</summary>
public static class DictationText
{
    public const string Title = "Dictation";
    public const string SpeechServerLabel = "Speech server";
    public const string SpeechServerHint = "Where dictation turns speech into text when you work offline.";
    public const string CleanupLabel = "Tidy the transcript";
    public const string CleanupInfo = "A local model can tidy what you said before it's typed: it drops fillers and fixes punctuation. Off types exactly what was heard.";
    public const string CleanupDownloadsLabel = "Downloaded for tidying";
    public const string CleanupRemove = "Remove";
    public const string HandsFreeLabel = "Tap for hands-free";
    public const string HandsFreeInfo = "Tap Right Alt on its own to keep the microphone open and dictate without holding the key. Tap it again to stop.";
    /// <summary>
    /// Reuses the desktop control page's label, so both pages name the dictation key the same way.
    /// </summary>
    public const string HoldLabel = DesktopControlText.DictationKeyLabel;
}
