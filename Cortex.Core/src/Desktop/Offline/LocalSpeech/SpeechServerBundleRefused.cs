namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The cloud refused to give a speech server bundle, and why.</summary>
public sealed class SpeechServerBundleRefused(SpeechServerBundleRefusal reason)
    : Exception("speech server bundle refused: " + reason)
{
    public SpeechServerBundleRefusal Reason { get; } = reason;
}
