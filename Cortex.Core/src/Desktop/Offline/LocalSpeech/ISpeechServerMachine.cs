namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The PC as the speech server sees it: running its launcher, linking files, and surveying the hardware.</summary>
public interface ISpeechServerMachine
{
    /// <summary>Runs the launcher script with a command ("start", "stop", "status"), passing each line it writes; its exit code.</summary>
    Task<int> RunAsync(string script, string command, Action<string> line, CancellationToken ct);

    void Link(string link, string target);

    bool IsLink(string path);

    void Unlink(string path);

    /// <summary>Removes the downloaded-from-the-internet mark from a file.</summary>
    void Unblock(string file);

    /// <summary>The processor, NPUs and whether the given Ryzen AI Software version is installed (any version when none is given).</summary>
    SpeechServerMachineFacts Survey(string ryzenAiVersion = "");

    /// <summary>Whether a speech server runs from that folder now.</summary>
    bool RunsFrom(string home);
}
