using System.Diagnostics;
using System.Net.Http;
using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Composition;

public sealed partial class AppServices
{
    private HttpClient PhotoBoothHttp
    {
        get
        {
            // Created on first use and reused for the app's lifetime. DisposePhotoBoothAsync
            // disposes it.
            var client = _photoBoothHttp;
            if (client is not null) return client;
            // Proxy and redirects are off, so every request goes only to the address it names.
            client = new HttpClient(new SocketsHttpHandler
            {
                UseProxy = false,
                AllowAutoRedirect = false,
                PooledConnectionIdleTimeout = TimeSpan.FromMinutes(10),
                // A connect that has not finished in 3 s will not finish in
                // 15: fail it early and let the caller's retry loop decide
                // whether there is still time. This bounds only the connect;
                // a stream that goes silent is the stall watch's job.
                ConnectTimeout = TimeSpan.FromSeconds(3),
            })
            // No handler timeout: the stall watch owns "taking too long" —
            // it cuts on progress, not on a wall clock (a recording keeps
            // delivering frames for as long as it likes).
            { Timeout = Timeout.InfiniteTimeSpan };
            _photoBoothHttp = client;
            return client;
        }
    }

    private async ValueTask DisposePhotoBoothAsync()
    {
        // The keep is stopped first, so its hold is released and its loop cannot stop a server
        // that is being disposed.
        StopKeepingPhotoBoothModel();
        _photoBoothHttp?.Dispose();
        if (_photoBoothServer is { } server) await server.DisposeAsync().ConfigureAwait(false);
        if (_photoBoothJudge is { } judge) await judge.DisposeAsync().ConfigureAwait(false);
        _photoBoothJudgeHttp?.Dispose();
    }

    /// <summary>
    /// The booth's memory, decided at the door. Cleared when the booth closes.
    /// </summary>
    public string? PhotoBoothLowMemory { get; private set; }

    // The GPU, asked before the hello opens the camera.
    // reserves and removes every other model and the UI-TARS card
    // first. Held until the booth window is closed; closing returns
    // what was taken (the voice runtime comes back up if the user has work offline).

    
public void ReserveForBooth()
    {
        // The runtime is reserved at once. The release of other models waits its turn in the
        // queue.
        _runtimeLend.Reserve();
        // Set before the release is queued, so LetOtherModelsGoForBooth does not release a second
        // time.
        _boothRoomMade = true;
        InTurn("release", LetOtherModelsGoAsync);
    }
    // Done once the turns queued so far have finished.
    private Task BoothRoomMade()
    {
        // A snapshot of the chain. Turns queued after this call are not waited on.
        lock (_boothFootprintLock) return _boothFootprint;
    }
    /// <summary>
    /// For the path that starts from a downloaded booth model: no GPU
    /// reservation (the runtime is already there), but the same
    /// release of everything else — deterministic, where it used to
    /// depend on which servers happen to be loaded.
    /// </summary>
    public void LetOtherModelsGoForBooth()
    {
        InTurn("release", async () =>
        {
            _photoBoothSpeculative = false;
            StopKeepingPhotoBoothModel();
            // Only a running server with a known pid is raised to AboveNormal.
            if (_photoBoothServer is { IsRunning: true } speculative && _photoBoothServerPid != 0)
                Prioritize(ProcessPriorityClass.AboveNormal, "booth");
            // Skipped when ReserveForBooth already queued the release for this open.
            if (!_boothRoomMade) await LetOtherModelsGoAsync().ConfigureAwait(false);
            // At most one boost per open. PhotoBoothClosed turns it off and clears it.
            _photoBoothBoost ??= Cortex.Windows.PhotoBooth.PhotoBoothBoost
                                       .On(PhotoBoothBoostNote, _log);
        });
    }

    public bool PhotoBoothModelWasKept { get; private set; }
}
