/*
 * Tracks the process id of the booth's model server and adjusts that process: it reports the
 * process's private memory and sets its scheduling priority. AboveNormal is where a newly started
 * server's id is recorded. A speculative load is kept at BelowNormal, while a real booth load is
 * raised and unthrottled. Prioritize reuses the recorded id later, so it only reaches a server
 * after AboveNormal has stored one.
 */
using System.Diagnostics;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Voice;
using Cortex.Windows.Audio;
using Cortex.Windows.Net;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.Composition;

public sealed partial class AppServices : IAsyncDisposable
{
    // What the photo booth has on this PC, in MB, if there is a server up.
    
public long? PhotoBoothServerPrivateMb()
    {
        // An id of zero means no server has been recorded yet.
        if (_photoBoothServerPid == 0) return null;
        try
        {
            using var process = Process.GetProcessById(_photoBoothServerPid);
            // Shifting by 20 divides bytes by 1,048,576 and truncates, so 3,221,225,472 bytes
            // gives 3072 MB. An exited process reads as null rather than as its last size.
            return process.HasExited ? null : process.PrivateMemorySize64 >> 20;
        }
        catch (Exception ex) when (ex is ArgumentException or InvalidOperationException
                                        or System.ComponentModel.Win32Exception)
        {
            // A failed lookup or property read, such as no process with that id, reads as no
            // server.
            return null;
        }
    }
    private string PhotoBoothBoostNote =>
        Path.Combine(LocalModels.Root, "photo-booth-boost.json");
    private void AboveNormal(ILlamaProcess process)
    {
        // The id is stored before the speculative branch, so a later Prioritize can raise this
        // same process.
        _photoBoothServerPid = process.Id;
        if (_photoBoothSpeculative)
        {
            Prioritize(ProcessPriorityClass.BelowNormal, "speculative");
            return;
        }
        try
        {
            using var live = Process.GetProcessById(process.Id);
            live.PriorityClass = ProcessPriorityClass.AboveNormal;
            var unthrottled = Cortex.Windows.PhotoBooth.PhotoBoothBoost
                                    .UnthrottleServer(process.Id);
            _log($"[photo-booth] model server pid={process.Id} priority=above_normal" +
                 $" throttle_off={(unthrottled ? 1 : 0)}");
        }
        catch (Exception ex) when (ex is ArgumentException or InvalidOperationException
                                        or System.ComponentModel.Win32Exception)
        {
            _log($"[photo-booth] model server priority failed error={ex.GetType().Name}");
        }
    }
    private void Prioritize(ProcessPriorityClass priority, string why)
    {
        try
        {
            using var live = Process.GetProcessById(_photoBoothServerPid);
            live.PriorityClass = priority;
            // Unthrottling goes with raising only; lowering leaves the throttle setting alone.
            if (priority == ProcessPriorityClass.AboveNormal)
                Cortex.Windows.PhotoBooth.PhotoBoothBoost.UnthrottleServer(_photoBoothServerPid);
            _log($"[photo-booth] model server pid={_photoBoothServerPid} priority={priority} why={why}");
        }
        catch (Exception ex) when (ex is ArgumentException or InvalidOperationException
                                        or System.ComponentModel.Win32Exception)
        {
        }
    }
}
