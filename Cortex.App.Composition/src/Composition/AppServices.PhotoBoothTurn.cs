/*
 * Orders the booth's model lifecycle. InTurn chains each release or close onto one shared task, so
 * work queued by ReserveForBooth, LetOtherModelsGoForBooth and PhotoBoothClosed runs one after
 * another instead of racing. LetOtherModelsGoAsync stops the other local model servers before
 * lending the GPU runtime to the booth, and PhotoBoothClosed hands it back. KeepPhotoBoothModel
 * holds a loaded booth model after use, and a background watcher unloads it on timeout, low memory
 * or another server running. _photoBoothKeep and _photoBoothKeepHold are the shared state that
 * StopKeepingPhotoBoothModel clears.
 */
using System.Diagnostics;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
namespace Cortex.App.Composition;
public sealed partial class AppServices
    {
        
    /// <summary>
    /// Only one keep exists at a time: starting one first cancels the previous watcher and releases
    /// its hold. The unload lands on the first 10-second check at or past the limit.
    /// </summary>
    private void KeepPhotoBoothModel(TimeSpan most, string why)
    {
        StopKeepingPhotoBoothModel();
        var keep = _photoBoothKeep = new CancellationTokenSource();
        _photoBoothKeepHold = PhotoBoothServer.Hold();
        _log($"[photo-booth] model kept_min={(int)most.TotalMinutes} why={why}");
        _ = Task.Run(async () =>
        {
            var since = Stopwatch.StartNew();
            string? reason = null;
            while (reason is null)
            {
                try { await Task.Delay(TimeSpan.FromSeconds(10), keep.Token).ConfigureAwait(false); }
                catch (OperationCanceledException) { return; }
                // Checks run in order, so a timeout is reported as unused even when memory is also
                // low.
                if (since.Elapsed >= most) reason = "unused";
                else if (Cortex.Windows.PhotoBooth.PhotoBoothMemory.AvailableMb()
                         is { } left && left < KeptLowMb) reason = "memory";
                else if (LocalModelServer.IsRunning || LocalModelServer.IsStarting
                         || MeetingNotesServer.IsRunning || VisionModelServer.IsRunning)
                    reason = "gpu";
            }
            // A newer keep has replaced _photoBoothKeep; stopping here would unload a model that
            // the newer keep now holds.
            if (!ReferenceEquals(_photoBoothKeep, keep)) return; // taken over
            StopKeepingPhotoBoothModel();
            _photoBoothSpeculative = false;
            if (_photoBoothServer is { } server && (server.IsRunning || server.IsStarting))
                server.Stop();
            _log($"[photo-booth] model unloads why={reason}");
        });
    }
    private void StopKeepingPhotoBoothModel()
    {
        // Cancelling ends the watcher's delay, so it returns without unloading; only then is the
        // hold released.
        _photoBoothKeep?.Cancel();
        _photoBoothKeep = null;
        _photoBoothKeepHold?.Dispose();
        _photoBoothKeepHold = null;
    }

    // Photo-booth opens start in its urgent_window_open turn; without the
    // queue a close (or another open) raced it mid-release.
    
private void InTurn(string what, Func<Task> work)
    {
        // The lock makes reading and replacing the footprint one step, so two callers cannot chain
        // onto the same predecessor. ContinueWith runs the work whatever the previous turn's
        // outcome, and Unwrap makes the footprint wait for the async work itself, not just its
        // start.
        lock (_boothFootprintLock)
            _boothFootprint = _boothFootprint.ContinueWith(
                async _ =>
                {
                    // Failures are logged here, so the footprint that BoothRoomMade awaits
                    // completes instead of faulting.
                    try { await work().ConfigureAwait(false); }
                    catch (Exception ex) when (ex is not OutOfMemoryException)
                    {
                        _log($"[photo-booth] {what} failed error={ex.GetType().Name}");
                    }
                }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default).Unwrap();
    }
    private async Task LetOtherModelsGoAsync()
    {
        // With a call running on this PC, every model stays and the runtime is not lent.
        if (TalkCallOnThisPc)
        {
            _log("[photo-booth] released models=none kept=call");
            return;
        }
        var offloaded = new List<string>();
        // During a local meeting recording nothing is stopped, but the runtime is still lent
        // below.
        if (!LocalMeetingRecording)
        {
            foreach (var (name, server) in new (string, LlamaServer)[]
            {
            ("commands", LocalModelServer),
            ("notes", MeetingNotesServer),
            ("ui_tars", VisionModelServer),
        })
            {
                if (server.IsRunning || server.IsStarting)
                {
                    server.Stop();
                    offloaded.Add(name);
                }
            }
            if (WindowsMlServer.IsLoaded) { WindowsMlServer.Stop(); offloaded.Add("winml"); }
            _pushToTalkCleanupEngines.Unload();
        }
        _log($"[photo-booth] released models={(offloaded.Count == 0 ? "none" : string.Join(',', offloaded))}"
             + (LocalMeetingRecording ? " kept=meeting" : " cleanup=unloaded"));
        await LendRuntimeToBoothAsync(offloaded).ConfigureAwait(false);
    }

    /// <summary>
    /// The booth window closed: give the card to the voice runtime and hand
    /// the room back to the user's models. The model release runs in the
    /// booth's turn queue.
    /// </summary>
    public void PhotoBoothClosed()
    {
        InTurn("close", () =>
        {
            // These steps run in the close turn, so a release queued earlier finishes before the
            // booth's state is undone.
            PhotoBoothLowMemory = null;
            _boothRoomMade = false;
            _photoBoothJudge?.Stop();
            _photoBoothBoost?.Off();
            _photoBoothBoost = null;
            if (_photoBoothServer is { } server
                && (server.IsRunning || server.IsStarting))
            {
                // Closed does not mean done: keep the model a while, so
                // reopening the booth soon does not start a load again.
                // Only where there is still room for it.
                if (Cortex.Windows.PhotoBooth.PhotoBoothMemory.AvailableMb()
                    is { } left && left >= BoothWantsMb)
                    KeepPhotoBoothModel(TimeSpan.FromMinutes(10), "closed");
                else
                {
                    server.Stop();
                    _log($"[photo-booth] model unloads why=closed_memory");
                }
            }
            if (_runtimeLend.Return())
                RuntimeBackFromBooth("[photo-booth] voice runtime comes back");
            return Task.CompletedTask;
        });
    }

    
private void RuntimeBackFromBooth(string line)
    {
        // The runtime comes back only when Work offline is on.
        if (!TalksOnThisPc)
        {
            _log("[photo-booth] voice runtime stays off: Work offline is off");
            return;
        }
        _log(line);
        KeepVoiceRuntimeUp(VoiceRuntimeTrigger.AppLaunch);
    }
    /// <summary>
    /// Culture-independent digits keep log values the same on every locale; null prints as "-".
    /// </summary>
    private static string Mb(long? mb) =>
        mb?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "-";
}
