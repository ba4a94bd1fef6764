using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// Starts a local MCP server as an ordinary child process of the app, as the person, with no
/// fence: its allowed and denied paths are not enforced. Its home folder is made ready for it.
/// </summary>
public sealed class UnsandboxedLaunch : ILocalMcpLauncher
{
    public LocalMcpChild Start(LocalMcpLaunch launch, Action<string> log)
    {
        Directory.CreateDirectory(launch.Home);
        var info = new ProcessStartInfo(Program(launch.Command))
        {
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = launch.WorkingDir,
            StandardOutputEncoding = Encoding.UTF8,
            StandardErrorEncoding = Encoding.UTF8,
        };
        foreach (var arg in launch.Args) info.ArgumentList.Add(arg);
        foreach (var (name, value) in launch.Env) info.Environment[name] = value;

        Process process;
        try
        {
            process = Process.Start(info) ?? throw new LocalMcpException($"{launch.Id} did not start.");
        }
        catch (Win32Exception e)
        {
            throw new LocalMcpException($"{launch.Id} did not start: {e.Message}", e);
        }
        process.ErrorDataReceived += (_, line) =>
        {
            if (line.Data is { Length: > 0 } text) log($"[mcp] {launch.Id} stderr: {text}");
        };
        process.BeginErrorReadLine();
        return new LocalMcpChild(process.StandardInput.BaseStream, process.StandardOutput.BaseStream, () =>
        {
            try
            {
                if (!process.HasExited) process.Kill(entireProcessTree: true);
            }
            catch (InvalidOperationException)
            {
                // It exited between the check and the kill.
            }
            process.Dispose();
        });
    }

    /// <summary>
    /// On Windows a bare program name is looked up on PATH with its extensions, as a shell does: the
    /// filesystem preset's "npx" is npx.cmd there. Elsewhere, or when none is found, the name as given.
    /// </summary>
    private static string Program(string command)
    {
        if (!OperatingSystem.IsWindows() || Path.HasExtension(command) || Path.IsPathRooted(command)) return command;
        var extensions = (Environment.GetEnvironmentVariable("PATHEXT") ?? ".EXE;.CMD;.BAT").Split(';', StringSplitOptions.RemoveEmptyEntries);
        return (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries)
            .SelectMany(folder => extensions.Select(extension => Path.Combine(folder, command + extension)))
            .FirstOrDefault(File.Exists) ?? command;
    }
}
