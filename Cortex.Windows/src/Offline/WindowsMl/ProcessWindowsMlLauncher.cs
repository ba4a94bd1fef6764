/*
 * Starts a second copy of the running executable in host mode with its standard streams redirected
 * and no window. Each non-empty standard error line goes to the log with a prefix. The caller gets
 * a wrapper whose standard input carries requests and whose standard output carries answers.
 * Disposing the wrapper kills the process tree if it is still running, then releases the Process
 * object.
 */
using System.Diagnostics;

namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>Runs the host as this app's own executable with <c>--winml-host</c>, over its standard input and output.</summary>
public sealed class ProcessWindowsMlLauncher : IWindowsMlLauncher
{
    public IWindowsMlHost Start(Action<string> log)
    {
        var start = new ProcessStartInfo(Environment.ProcessPath ?? throw new InvalidOperationException("the app's executable is unknown"), "--winml-host")
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            CreateNoWindow = true,
        };
        var process = Process.Start(start) ?? throw new InvalidOperationException("the Windows ML host did not start");
        process.ErrorDataReceived += (_, e) =>
        {
            if (e.Data is { Length: > 0 } line)
                log("[winml-host] " + line);
        };
        // The handler is attached first and then error reading starts in the background, so the
        // child is not left blocked on a full, unread error pipe.
        process.BeginErrorReadLine();
        log($"[winml] host started pid={process.Id}");
        return new Host(process);
    }

    private sealed class Host(Process process) : IWindowsMlHost
    {
        public TextWriter Input => process.StandardInput;

        public TextReader Output => process.StandardOutput;

        public bool HasExited => process.HasExited;

        public void Dispose()
        {
            try
            {
                // The process can exit between this check and Kill, which then throws
                // InvalidOperationException; that case is caught and treated as done.
                if (!process.HasExited)
                    process.Kill(entireProcessTree: true);
            }
            catch (InvalidOperationException)
            {
                // Already gone.
            }
            process.Dispose();
        }
    }
}
