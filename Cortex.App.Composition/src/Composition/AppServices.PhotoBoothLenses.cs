using System.ComponentModel;
using System.Diagnostics;
using Cortex.App.Modes.Tour;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Voice;
using Cortex.Wire;
using Cortex.Windows.Audio;
using Cortex.Windows.Net;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.Composition;

public sealed partial class AppServices
{
    /// <summary>
    /// Load the model ahead, so the asking does not wait on the disk:
    /// only when there are spare gigabytes to spend and Cortex expects
    /// the user (home screen, tour, wonder) — and only if the file is
    /// already here. Best-effort; never blocks the caller.
    /// </summary>
    
public void SpeculatePhotoBooth(string why)
    {
        // Speculation never downloads and never starts a second load. It only loads a file already
        // on disk into a server that is neither up nor starting.
        if (!PhotoBoothModelReady || PhotoBoothServer.IsLoaded || PhotoBoothServer.IsStarting)
            return;
        var totalMb = Cortex.Windows.PhotoBooth.PhotoBoothMemory.TotalMb();
        // Both gates must pass: total memory of at least SpeculateTotalMb, and at least
        // BoothWantsMb free now. If either reading is unknown, there is no speculation.
        if (totalMb is null || totalMb.Value < SpeculateTotalMb
            || Cortex.Windows.PhotoBooth.PhotoBoothMemory.AvailableMb() is not { } available
            || available < BoothWantsMb) return;
        // Set before the server is prepared, because AboveNormal reads this flag and then gives
        // the server BelowNormal.
        _photoBoothSpeculative = true;
        _log($"[photo-booth] model speculative why={why}");
        PhotoBoothServer.Prepare();
        // This preload belongs to no caller, so nothing but the keep loop or a close ends it.
        PreloadPhotoBooth(CancellationToken.None);
        // Five minutes is the longest this holds. The keep loop unloads sooner if memory runs low
        // or another local model takes the GPU.
        KeepPhotoBoothModel(TimeSpan.FromMinutes(5), "speculative");
    }

    /// <summary>
    /// Open the wall's folder — the shelf where pictures live.
    /// </summary>
    
public void OpenPhotoBoothFolder()
    {
        try
        {
            Directory.CreateDirectory(PhotoBoothWall.Folder);
            // The folder is quoted so a path with spaces reaches explorer as one argument.
            Process.Start(new ProcessStartInfo("explorer.exe", "\"" + PhotoBoothWall.Folder + "\"")
            {
                UseShellExecute = false,
            });
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException
                                        or System.ComponentModel.Win32Exception)
        {
            _log($"[photo-booth] open folder failed error={ex.GetType().Name}");
        }
    }

    /// <summary>
    /// Put the blurbs Cortex never wrote on the pictures in the wall — at
    /// the far end of the booth, so the next quiet moment does it. While
    /// the camera reads, this does nothing: a slow model should not cost
    /// the party its look.
    /// </summary>
    
public async Task FixPhotoBoothCaptionsAsync(Task quiet, CancellationToken ct)
    {
        try
        {
            // Cancellation ends this silently because the work is best-effort. Every other failure
            // except running out of memory is logged and swallowed.
            await PhotoBoothWallGuard.FixAsync(
                PhotoBoothWall, PhotoBoothServer, quiet, _log, ct, judge: PhotoBoothJudge.Judge)
                .ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            _log($"[photo-booth] wall captions failed error={ex.GetType().Name}");
        }
    }

    
/// <summary>
/// The stamp is a callback, so it is computed from the voice and the speech server's build each
/// time the cache asks, not once here.
/// </summary>
private PhotoBoothVoiceCache PhotoBoothVoiceCacheFor(string voice) => new(
        Path.Combine(PhotoBoothAlbum.Folder, "voice"),
        stamp: () => PhotoBoothVoiceCache.Stamp(
            voice, Cortex.Windows.PhotoBooth.PhotoBoothBoost.SpeechServerBuild()),
        _log);

    /// <summary>
    /// Render the booth's set speeches ahead, through the same config and
    /// the same stamp as the call — so the cache the call reads is the one
    /// made here. Aura shares the pod, so this only runs from a quiet
    /// moment, never during the asking.
    /// </summary>
    
private async Task PreloadAuraAsync(CancellationToken stop)
    {
        // This exact text is the cache key. The Get and Put below both use it.
        const string helloLine = "Hi! I can see you now. Say hello!";
        var started = Stopwatch.GetTimestamp();
        var model = LocalAuraClient.ModelFor(
            Features.UserSettings.Get("cortex_voice"));
        var cache = PhotoBoothVoiceCacheFor(model);
        // True only when the greeting is not cached yet. Then it is rendered and stored.
        var hello = cache.Get(helloLine) is null;
        var pcm = new MemoryStream();
        // When the greeting is already cached, a short "Hi." is still streamed, so the voice path
        // runs either way. Its audio is thrown away.
        var outcome = await new PhotoBoothAura(PhotoBoothHttp,
                TimeSpan.FromSeconds(15)).StreamAsync(
            LocalVoiceConfig.FromProcess(
                Features.UserSettings, BuildFlags.DebugMenuEnabled),
            model, hello ? helloLine : "Hi.", audio => pcm.Write(audio.Span), stop)
            .ConfigureAwait(false);
        // A null outcome is success. Only a complete stream is cached, so a failed or cut-off
        // render never reaches the call.
        if (hello && outcome is null) cache.Put(helloLine, pcm.ToArray());
        _log($"[photo-booth] aura preload ms={(long)Stopwatch.GetElapsedTime(started).TotalMilliseconds}" +
             $" outcome={(outcome is null ? "ok" : "failed")} hello={(hello ? 1 : 0)}");
    }

    /// <summary>
    /// Why this PC cannot run the booth, in a sentence — for the door to say
    /// instead of "Try again" beside a download. Reads the disk and asks the
    /// driver, so it runs off the caller's thread; the answer is the one the
    /// row would give, which is the point (no camera reads as no camera).
    /// </summary>
    
public async Task<string> PhotoBoothUnfitAsync()
    {
        // Only an answer that is not yet true is checked again. A camera plugged in since an
        // earlier false or unknown check then counts.
        if (CameraPresent != true) await CheckCameraAsync().ConfigureAwait(false);
        // Reading the RAM size may touch the disk, so it runs on the thread pool.
        var ram = await Task.Run(() => LocalModels.Hardware.RamGb).ConfigureAwait(false);
        return Cortex.Core.Desktop.Offline.PhotoBooth.PhotoBoothFit.Why(CameraPresent, ram, LocalModels.GpuRuntime);
    }
    /// <summary>True while the booth's own LLMs are occupying memory:
    /// its structured model (the call), or the judge (the capture's
    /// verdict). Push to talk waits on this — two 4 GB model processes
    /// at once is exactly what stalled the machine fifteen minutes.</summary>
    
public bool PhotoBoothModelsInUse =>
        _photoBoothServer is { } server
        && (server.IsRunning || server.IsStarting || server.IsLoaded)
        || _photoBoothJudge?.Endpoint() is not null;

    /// <summary>Got but not yet finished — the pod fetches this in order.</summary>
    
public long PhotoBoothStillToDownload => PhotoBoothDownloads.StillToDownload;

    /// <summary>
    /// True once every model the booth needs is on disk.
    /// Downloads do not run in the background any more: the hello installs the
    /// GPU runtime and fetches the structured model (the first captions can then
    /// judge), and the judge is left to the moment it is needed — the window
    /// before the first capture, after a guest says they are happy.
    /// </summary>
    public bool PhotoBoothModelReady =>
        PhotoBoothDownloads.Ready && LocalModels.Runtime() is not null;

    /// <summary>
    /// Raised through the LookedCloser callback that PhotoBoothCall hands to the socket.
    /// </summary>
    public event Action? PhotoBoothLookedCloser;

    /// <summary>
    /// True if the machine has a webcam at all. Unknown (None) is not the same
    /// as false: the first check may only report what is already decided. Copy
    /// built from this tells the user what we concluded, not what someone
    /// should do about it, until the door has actually been asked.
    /// </summary>
    public bool? CameraPresent { get; private set; }

    /// <summary>
    /// Whether opening the camera right now will succeed without a prompt:
    /// permission is not refused. Unknown counts as allowed — the first
    /// launch should still be able to ask; only an explicit refusal means
    /// the booth would fail on the first frame.
    /// </summary>
    public bool CameraAllowed =>
        Cortex.Windows.PhotoBooth.PhotoBoothCamera.Access()
            is not Cortex.Windows.PhotoBooth.CameraAccess.Refused;
        /// <summary>
        /// Returns whether the answer changed, so callers can refresh their text only then.
        /// </summary>
        public async Task<bool> CheckCameraAsync()
    {
        var present = await Cortex.Windows.PhotoBooth.PhotoBoothCamera.PresentAsync()
                                 .ConfigureAwait(false);
        // This compares bool? values, so going from unknown to false also counts as a change.
        var changed = CameraPresent != present;
        CameraPresent = present;
        return changed;
    }

    /// <summary>
    /// Download what the booth needs. Memory is decided at the door, not here:
    /// nothing loads until a window opens, and the open asks the driver how much is free.
    /// Resumes on disk, so a prepared run does not pay twice.
    /// One readying at a time: the booth's door and the speedup's
    /// wonder open would otherwise race and both reusers notice a
    /// resumable file in the middle.
    /// </summary>
    // The readying tasks are chained, so the booth's door and the speedup's
    // wonder open cannot race — and a cancelled one must not be taken for
    // someone else's readying, or the next caller falls through to a
    // second fetch the reuse check already saw the first one about to start.
    public Task<bool> ReadyPhotoBoothAsync(CancellationToken stop = default)
    {
        Task<bool>? before;
        lock (_photoBoothLock)
        {
            // A readying still running is shared only while its token is live. A cancelled one is
            // queued behind instead, so the next caller gets a fetch of its own.
            if (_photoBoothReadying is { Task: { IsCompleted: false } } current
                && !current.Token.IsCancellationRequested)
            {
                return current.Task;
            }
            // On the first call there is nothing to wait on, so an already-completed false stands
            // in.
            before = _photoBoothReadying?.Task
                     ?? Task.FromResult(false);
            // Task.Run keeps the awaits outside the lock. The previous readying's result is
            // ignored; only the order matters.
            var next = Task.Run(async () =>
            {
                await before.ConfigureAwait(false);
                return await ReadyPhotoBoothNowAsync(stop).ConfigureAwait(false);
            });
            // The token is stored with the task so the next caller can tell whether this readying
            // was cancelled.
            _photoBoothReadying = (next, stop);
            return next;
        }
    }

    private async Task<bool> ReadyPhotoBoothNowAsync(CancellationToken stop)
    {
        var started = Stopwatch.GetTimestamp();
        try
        {
            if (!PhotoBoothModelReady)
            {
                if (!await PhotoBoothDownloads.GetAsync(stop).ConfigureAwait(false))
                {
                    // A download that returned false because of cancellation goes to the cancel
                    // path below. Any other false is a plain failure.
                    stop.ThrowIfCancellationRequested();
                    return false;
                }
                _log($"[photo-booth] model downloaded ms={(long)Stopwatch.GetElapsedTime(started).TotalMilliseconds}");
            }
            stop.ThrowIfCancellationRequested();
            // From here on the load belongs to the booth. Speculation is off, and the keep loop is
            // cancelled so it cannot unload the model underneath the booth.
            _photoBoothSpeculative = false;
            StopKeepingPhotoBoothModel();
            // A model that is already loaded (kept or speculative) was started at BelowNormal. It
            // is raised here.
            PhotoBoothModelWasKept = PhotoBoothServer.IsLoaded;
            if (PhotoBoothModelWasKept && _photoBoothServerPid != 0)
                Prioritize(ProcessPriorityClass.AboveNormal, "booth");
            // The room is fetched only once the other models have come
            // down, so their memory is no longer held.
            await BoothRoomMade().ConfigureAwait(false);
            // A model that had been stopped may need the card again.
            if (RevivePhotoBoothModel())
                _log("[photo-booth] model revived why=ready slots=off");
            PhotoBoothServer.Prepare();
            PreloadPhotoBooth(stop);
            // Not awaited: the judge starts alongside the preload and logs its own failures.
            StartPhotoBoothJudgeAsync(stop);
            // Read again at the end rather than assumed true, because readiness also depends on
            // the runtime being present.
            return PhotoBoothModelReady;
        }
        catch (OperationCanceledException) when (stop.IsCancellationRequested)
        {
            _log("[photo-booth] model readying stopped why=tour_ended");
            // Only cancellation by this caller's token counts as stopped. Any other cancellation
            // falls to the next catch and is logged as a failure.
            return false;
        }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            _log($"[photo-booth] model download failed error={ex.GetType().Name}");
            return false;
        }
    }

    
private async Task StartPhotoBoothJudgeAsync(CancellationToken stop)
    {
        try
        {
            var available = Cortex.Windows.PhotoBooth.PhotoBoothMemory.AvailableMb();
            // When free memory picks Q4 but Q4 is not on disk yet, the judge starts without that
            // choice (the log calls this "q8 meanwhile"). Q4 is fetched in the background.
            if (PhotoBoothJudgeServer.QuantFor(available) == PhotoBoothJudgeModel.Q4
                && !PhotoBoothDownloads.LaterHere)
            {
                _log("[photo-booth] judge q4 not here: q8 meanwhile, fetching it");
                // Not awaited and not cancellable, so the Q4 fetch outlives this booth session.
                PhotoBoothDownloads.GetLaterAsync(CancellationToken.None);
                available = null;
            }
            await PhotoBoothJudge.StartAsync(available, stop).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (stop.IsCancellationRequested) { }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            _log($"[photo-booth] judge start failed error={ex.GetType().Name}");
        }
    }

    /// <summary>
    /// Lay Cortex's window beside the host's own window.
    /// </summary>
    
public Task<Cortex.Windows.Shell.SideBySideResult> PlaceBesideCortexAsync(nint other) =>
        Beside.PlaceAsync(other);

    /// <summary>
    /// Whether the booth uses the face gate — behind CORTEX_BOOTH_FACE_GATE,
    /// or the keyvalue photo_booth_face_gate.
    /// </summary>
    public bool PhotoBoothFaceGated =>
        PhotoBoothFaceGate.Chosen(
            Environment.GetEnvironmentVariable("CORTEX_BOOTH_FACE_GATE"),
            KeyValues.GetString("photo_booth_face_gate"));

    /// <summary>
    /// The method, wired to this machine's keys and audio devices.
    /// </summary>
    
public PhotoBoothCall PhotoBoothCall(IPhotoBoothStage stage, PhotoBoothEventHooks? events = null)
    {
        // Warming stops before the call takes the speech server.
        SpeechServerLine.Shared.StopWarming();
        var endpoint = LocalSpeech().WithKeyterms(TourKeyterms.On(ModeTourEar.Booth)).Url;
        var voice = LocalAuraClient.ModelFor(
            Features.UserSettings.Get("cortex_voice"));
        var engine = new PhotoBoothModelWatch(PhotoBoothServer, RestartPhotoBoothModel,
                                                    _log);
        var faceGate = PhotoBoothFaceGated;
        // The invariant culture makes 0.06 log with a dot on every locale.
        _log(string.Create(System.Globalization.CultureInfo.InvariantCulture,
             $"[photo-booth] face gate={(faceGate ? "on" : "off")} close_share={0.06} before_s={PhotoBoothFaceGate.Before.TotalSeconds}"));
        PhotoBoothParts pieces = new(
            engine,
            () => new ClientWebSocketVoiceSocket(VoiceKeepAlive.Interval),
            endpoint,
            new PhotoBoothAura(PhotoBoothHttp),
            () => LocalVoiceConfig.FromProcess(
                Features.UserSettings, BuildFlags.DebugMenuEnabled),
            voice,
            stage)
        {
            // ModelWarm takes _photoBoothLock on every read, the same lock ReadyPhotoBoothAsync
            // holds.
            Log = _log,
            VoiceCache = PhotoBoothVoiceCacheFor(voice),
            ModelWarm = () => { lock (_photoBoothLock) return _photoBoothPreload; },
            LookedCloser = () => PhotoBoothLookedCloser?.Invoke(),
            AvailableMemoryMb = Cortex.Windows.PhotoBooth.PhotoBoothMemory.AvailableMb,
            SpeechServer = Cortex.Windows.PhotoBooth.PhotoBoothMemory.Impellers,
            ModelServerMb = () => _photoBoothServerPid == 0
                ? null : Cortex.Windows.PhotoBooth.PhotoBoothMemory.PrivateMb(_photoBoothServerPid),
            Judge = PhotoBoothJudge.Judge,
            LogsWords = PhotoBoothSocket.WordsAsked(Environment.GetEnvironmentVariable("CORTEX_BOOTH_LOG_WORDS")),
            FaceGate = faceGate ? new PhotoBoothFaceGate(_log) : null,
        };
        // With event hooks, the call is the scripted one: idle watching is off, declined photos
        // are deleted, and a judge verdict is required.
        if (events is not null)
        {
            // `with` builds a copy. The fields set above carry over unchanged.
            pieces = pieces with
            {
                PhotosAllowed = events.PhotosAllowed,
                Overheard = events.Overheard,
                Turned = events.Turned,
                VoiceFailed = events.VoiceFailed,
                WatchesIdle = false,
                DeletesDeclined = true,
                Scripted = true,
                JudgeRequired = true,
                Judged = events.Judged,
            };
        }
        PhotoBoothSocket socket = new(pieces);
        var roomFilter = PhotoBoothRoomFilter.Chosen(
            Environment.GetEnvironmentVariable("CORTEX_BOOTH_ROOM_FILTER"),
            KeyValues.GetString("photo_booth_room_filter"));
        PhotoBoothAudio audio = new(_log, 160, "Pro Audio",
                                    () => AudioChoice.Saved(AudioFlow.Send),
                                    () => AudioChoice.Saved(AudioFlow.Receive));
        return new PhotoBoothCall(socket, audio, log: _log, filter: roomFilter);
    }
}
