namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Where the assistant keeps its speech server: the downloaded server, its license and its models.</summary>
public static class SpeechServerHome
{
    /// <summary>CORTEX_SPEECH_SERVER_HOME when set; otherwise Cortex\SpeechServer under the local app data folder.</summary>
    public static string For(Func<string, string?> environment)
    {
        var set = environment("CORTEX_SPEECH_SERVER_HOME");
        if (!string.IsNullOrWhiteSpace(set)) return set;
        var local = environment("LOCALAPPDATA");
        if (string.IsNullOrWhiteSpace(local)) local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        return Path.Combine(local, "Cortex", "SpeechServer");
    }
}
