using System.Runtime.InteropServices;

namespace Cortex.Windows.Shell;

/// <summary>
/// The console of the process that started Cortex. Cortex is a windowed app, so it has none of
/// its own; a command-line run (--smoke, --self-check) writes to the one it was started from.
/// </summary>
public static class NativeConsole
{
    private const int ParentProcess = -1;

    /// <summary>
    /// Attaches to the parent's console and points Console.Out and Console.Error at it, unless
    /// they are already redirected; false when there is no parent console.
    /// </summary>
    public static bool AttachToParent()
    {
        // Off Windows a process writes to the terminal it was started from already.
        if (!OperatingSystem.IsWindows())
            return true;
        if (!AttachConsole(ParentProcess))
            return false;
        if (!Console.IsOutputRedirected)
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        if (!Console.IsErrorRedirected)
            Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        return true;
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool AttachConsole(int processId);
}
