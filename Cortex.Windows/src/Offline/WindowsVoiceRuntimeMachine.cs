using System.Diagnostics;
using Cortex.Core.Desktop.Offline.VoiceRuntime;

namespace Cortex.Windows.Offline;

/// <summary>The voice runtime's view of this PC: runs its .cmd launcher and tells whether a process id
/// is one of the runtime's own.</summary>
public sealed class WindowsVoiceRuntimeMachine : IVoiceRuntimeMachine
{
    public Task<int> RunAsync(string runtime, IReadOnlyList<string> arguments, Action<string> line, CancellationToken ct) =>
        CmdLauncher.RunAsync(runtime, arguments, line, ct);

    /// <summary>Whether process <paramref name="pid"/> is alive and runs from the folder of the launcher
    /// <paramref name="runtime"/>; a stale pid (gone, or reused by another program) is not.</summary>
    public bool RunsFrom(int pid, string runtime)
    {
        Process process;
        try
        {
            process = Process.GetProcessById(pid);
        }
        catch (ArgumentException)
        {
            return false;
        }
        using (process)
        {
            return CmdLauncher.RunsUnder(process, Path.GetDirectoryName(runtime) ?? runtime);
        }
    }
}
