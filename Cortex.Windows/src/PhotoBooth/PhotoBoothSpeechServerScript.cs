using System.ComponentModel;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.Offline;

namespace Cortex.Windows.PhotoBooth;

/// <summary>Runs this PC's speech server restart script (a .cmd/.bat through cmd.exe, a .ps1 through PowerShell), passing its output to the log.</summary>
public static class PhotoBoothSpeechServerScript
{
    /// <summary>
    /// Runs <paramref name="script"/> for at most <paramref name="most"/>: <see cref="PhotoBoothRestartOutcome.Ran"/>
    /// when it exits with 0, <see cref="PhotoBoothRestartOutcome.Failed"/> when it can't start, exits
    /// otherwise or runs too long (it is then killed). Cancelling <paramref name="stop"/> kills it and throws.
    /// </summary>
    public static async Task<PhotoBoothRestartOutcome> RunAsync(
        string script, TimeSpan most, Action<string> log, CancellationToken stop)
    {
        using var limit = CancellationTokenSource.CreateLinkedTokenSource(stop);
        limit.CancelAfter(most);
        void Line(string line) => log("[photo-booth] restart script: " + line);
        try
        {
            var exit = Path.GetExtension(script).Equals(".ps1", StringComparison.OrdinalIgnoreCase)
                ? await CmdLauncher.RunInFolderAsync("powershell.exe", script, ["-NoProfile", "-File", script], Line, limit.Token).ConfigureAwait(false)
                : await CmdLauncher.RunAsync(script, [], Line, limit.Token).ConfigureAwait(false);
            log("[photo-booth] restart script exit=" + exit);
            return exit == 0 ? PhotoBoothRestartOutcome.Ran : PhotoBoothRestartOutcome.Failed;
        }
        catch (OperationCanceledException) when (!stop.IsCancellationRequested)
        {
            log("[photo-booth] restart script timed out after_s=" + (long)most.TotalSeconds);
            return PhotoBoothRestartOutcome.Failed;
        }
        catch (Exception error) when (error is Win32Exception or InvalidOperationException or IOException)
        {
            log("[photo-booth] restart script failed to start error=" + error.GetType().Name);
            return PhotoBoothRestartOutcome.Failed;
        }
    }
}
