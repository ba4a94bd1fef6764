namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>The machine the voice runtime runs on: runs its launcher and tells whether a process is its own.</summary>
public interface IVoiceRuntimeMachine
{
    /// <summary>Runs the launcher with arguments, passing on each line it writes; returns its exit code.</summary>
    Task<int> RunAsync(string runtime, IReadOnlyList<string> arguments, Action<string> line, CancellationToken ct);

    /// <summary>Whether the process with this id runs from the runtime's folder.</summary>
    bool RunsFrom(int pid, string runtime);
}
