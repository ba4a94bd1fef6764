namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Whether the assistant should offer the speech server download now.</summary>
public static class SpeechServerDownloadRule
{
    /// <summary>
    /// The reason to skip it, such as "installed"; null when it should be offered. A server already
    /// here is named by where it came from.
    /// </summary>
    public static string? Skip(SpeechServerDownloadFacts facts)
    {
        if (facts.Running) return "running";
        if (!facts.SignedIn) return "signed_out";
        if (!SpeechServerHardwareCheck.CouldRun(facts.Hardware)) return "hardware";
        if (facts.ChoseYours || !facts.Cortexs || facts.Source == LocalServerSource.Yours) return "yours";
        return facts.ServerFrom;
    }
}
