namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The photo booth's vision support download over HTTP: the files the booth needs, fetched
/// in order into their places (a stopped file carries on where it left off), then the
/// runtime they need; the files wanted later, fetched apart; and removing them again.
/// </summary>
public sealed class PhotoBoothDownloads : IPhotoBoothDownloads
{
    private readonly HttpClient http;
    private readonly IReadOnlyList<PhotoBoothFile> needed;
    private readonly IReadOnlyList<PhotoBoothFile> later;
    private readonly Func<bool> online;
    private readonly Func<string, long?> freeBytes;
    private readonly TimeProvider time;
    private readonly TimeSpan every;
    private readonly Action<string> log;

    private readonly object gate = new();
    private PhotoBoothDownloadState state;
    private Task<bool>? running;
    private CancellationTokenSource? stopping;
    private long raisedAt;

    /// <param name="http">The client the files come through.</param>
    /// <param name="needed">The files the booth needs, in the order they are fetched.</param>
    /// <param name="later">The files fetched only when asked for by <see cref="GetLaterAsync"/>.</param>
    /// <param name="online">Whether the PC has a network.</param>
    /// <param name="freeBytes">Free bytes on the drive of a folder; null when it cannot be read.</param>
    /// <param name="time">The clock for the rate and time left.</param>
    /// <param name="every">How often progress is raised while bytes arrive; a quarter second when null.</param>
    /// <param name="log">Diagnostic lines.</param>
    public PhotoBoothDownloads(HttpClient http, IReadOnlyList<PhotoBoothFile> needed,
        IReadOnlyList<PhotoBoothFile> later, Func<bool> online, Func<string, long?> freeBytes,
        TimeProvider? time = null, TimeSpan? every = null, Action<string>? log = null)
    {
        this.http = http;
        this.needed = needed;
        this.later = later;
        this.online = online;
        this.freeBytes = freeBytes;
        this.time = time ?? TimeProvider.System;
        this.every = every ?? TimeSpan.FromMilliseconds(250);
        this.log = log ?? (_ => { });
        state = Disk();
    }

    /// <summary>The files the booth needs under the local models' <paramref name="root"/>: its model and the judge's Q8.</summary>
    public static IReadOnlyList<PhotoBoothFile> Needed(string root) =>
        [.. PhotoBoothModel.Files(root), .. PhotoBoothJudgeServer.Files(root, PhotoBoothJudgeModel.Q8)];

    /// <summary>The files fetched only when asked for: the judge's Q4, for short memory.</summary>
    public static IReadOnlyList<PhotoBoothFile> Later(string root) =>
        PhotoBoothJudgeServer.Files(root, PhotoBoothJudgeModel.Q4);

    /// <summary>The runtime installed after the files; none when null.</summary>
    public PhotoBoothRuntimeStep? Runtime { get; init; }

    public event Action<PhotoBoothDownloadState>? Changed;

    public PhotoBoothDownloadState State
    {
        get { lock (gate) { return state; } }
    }

    /// <summary>Every needed file is on disk.</summary>
    public bool Ready => needed.All(Here);

    /// <summary>Bytes of the needed files not on disk yet.</summary>
    public long StillToDownload => needed.Sum(file => file.Bytes - Have(file));

    /// <summary>Every later file is on disk.</summary>
    public bool LaterHere => later.All(Here);

    /// <summary>
    /// Fetches the missing files and then the runtime. A call while a download runs joins
    /// it. False when it failed or was cancelled; the state says which.
    /// </summary>
    public Task<bool> GetAsync(CancellationToken stop)
    {
        Task<bool> run;
        lock (gate)
        {
            if (running is { IsCompleted: false } current) { return current; }
            if (Ready && (Runtime is null || Runtime.Present())) { return Task.FromResult(true); }
            stopping = CancellationTokenSource.CreateLinkedTokenSource(stop);
            var token = stopping.Token;
            state = state with
            {
                Phase = PhotoBoothDownloadPhase.Waiting, Problem = null, Offline = false, Fetched = 0,
                BytesPerSecond = null, Left = null,
            };
            run = running = Task.Run(() => RunAsync(token));
        }
        Raise();
        return run;
    }

    /// <summary>Fetches the later files; false when one could not be fetched.</summary>
    public async Task<bool> GetLaterAsync(CancellationToken stop)
    {
        try
        {
            foreach (var file in later.Where(file => !Here(file)))
            {
                await FetchAsync(file, stop, _ => { }).ConfigureAwait(false);
            }
            return true;
        }
        catch (Exception e) when (e is HttpRequestException or IOException or OperationCanceledException)
        {
            log($"[photo-booth] later download failed error={e.GetType().Name}");
            return false;
        }
    }

    public void Cancel()
    {
        lock (gate) { stopping?.Cancel(); }
    }

    /// <summary>Deletes every file, needed and later, with any half-fetched part; refused while a download runs.</summary>
    public bool Remove()
    {
        lock (gate)
        {
            if (running is { IsCompleted: false }) { return false; }
            int deletions = 0;
            foreach (var path in needed.Concat(later).SelectMany(file => new[] { file.Path, file.Path + ".part" }))
            {
                if (!File.Exists(path)) { continue; }
                File.Delete(path);
                deletions++;
            }
            state = Disk() with { Deletions = deletions };
            log($"[photo-booth] models removed files={deletions}");
        }
        Raise();
        return true;
    }

    /// <summary>Reads the disk again. A failure stays on show until the files are all there; a running download is left alone.</summary>
    public void Refresh()
    {
        lock (gate)
        {
            if (running is { IsCompleted: false }) { return; }
            var disk = Disk();
            state = state.Phase == PhotoBoothDownloadPhase.Failed && disk.Phase != PhotoBoothDownloadPhase.Ready
                ? state with { Done = disk.Done, Total = disk.Total }
                : disk;
        }
        Raise();
    }

    private async Task<bool> RunAsync(CancellationToken stop)
    {
        try
        {
            if (!online())
            {
                log("[photo-booth] download outcome=offline");
                return Fail(PhotoBoothDownloadProblem.Unreachable, offline: true);
            }
            var missing = needed.Where(file => !Here(file)).ToList();
            long still = missing.Sum(file => file.Bytes - Have(file));
            if (missing.Count > 0 && freeBytes(Path.GetDirectoryName(Path.GetFullPath(missing[0].Path))!) is { } free && free < still)
            {
                log($"[photo-booth] download outcome=disk_full needs={still} free={free}");
                return Fail(PhotoBoothDownloadProblem.DiskFull);
            }

            var started = time.GetTimestamp();
            long doneAtStart = needed.Sum(Have);
            foreach (var file in missing)
            {
                // Bytes of the other files already here, so progress counts the whole download.
                long others = needed.Where(other => other != file).Sum(Have);
                Move(PhotoBoothDownloadPhase.Working);
                await FetchAsync(file, stop, have => Progress(others + have, doneAtStart, started)).ConfigureAwait(false);
                lock (gate) { state = state with { Fetched = state.Fetched + 1 }; }
            }

            if (Runtime is { } runtime && !runtime.Present())
            {
                lock (gate)
                {
                    state = state with
                    {
                        Phase = PhotoBoothDownloadPhase.Working, Runtime = true, Done = 0, Total = 0,
                        BytesPerSecond = null, Left = null,
                    };
                }
                Raise();
                if (!await runtime.Get(stop).ConfigureAwait(false))
                {
                    stop.ThrowIfCancellationRequested();
                    log("[photo-booth] runtime outcome=failed");
                    return Fail(PhotoBoothDownloadProblem.Runtime);
                }
            }

            lock (gate) { state = Disk() with { Fetched = state.Fetched }; }
            Raise();
            log($"[photo-booth] download outcome=ok files={missing.Count}");
            return true;
        }
        catch (OperationCanceledException) when (stop.IsCancellationRequested)
        {
            // A cancel is not a failure: the row goes back to what is on disk.
            lock (gate) { state = Disk(); }
            Raise();
            log("[photo-booth] download outcome=cancelled");
            return false;
        }
        catch (Exception e) when (e is HttpRequestException or OperationCanceledException)
        {
            log($"[photo-booth] download outcome=unreachable error={e.GetType().Name}");
            return Fail(PhotoBoothDownloadProblem.Unreachable);
        }
        catch (IOException e)
        {
            log($"[photo-booth] download outcome=stopped error={e.GetType().Name}");
            return Fail(null);
        }
    }

    /// <summary>Fetches one file into its part file, from where an earlier attempt stopped, then moves it into place.</summary>
    private async Task FetchAsync(PhotoBoothFile file, CancellationToken stop, Action<long> progressed)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file.Path))!);
        var part = file.Path + ".part";
        if (File.Exists(part) && new FileInfo(part).Length > file.Bytes)
            File.Delete(part);

        var have = await PartFileDownload.FetchAsync(http, file.Url, part, progressed, stop).ConfigureAwait(false);

        if (have != file.Bytes)
        {
            // Too long can never be resumed into the right file, so it starts over next time.
            if (have > file.Bytes) { File.Delete(part); }
            throw new IOException($"{Path.GetFileName(file.Path)}: got {have} of {file.Bytes} bytes");
        }
        File.Move(part, file.Path, overwrite: true);
    }

    /// <summary>Records the bytes done; the rate and time left count from the start of this attempt.</summary>
    private void Progress(long done, long doneAtStart, long started)
    {
        var now = time.GetTimestamp();
        bool raise;
        lock (gate)
        {
            double seconds = time.GetElapsedTime(started, now).TotalSeconds;
            long? rate = seconds >= 1 && done > doneAtStart ? (long)((done - doneAtStart) / seconds) : null;
            state = state with
            {
                Done = done,
                BytesPerSecond = rate,
                Left = rate is > 0 ? TimeSpan.FromSeconds(Math.Max(0, state.Total - done) / (double)rate.Value) : null,
            };
            raise = time.GetElapsedTime(raisedAt, now) >= every;
            if (raise) { raisedAt = now; }
        }
        if (raise) { Raise(); }
    }

    private void Move(PhotoBoothDownloadPhase phase)
    {
        lock (gate) { state = state with { Phase = phase }; }
        Raise();
    }

    private bool Fail(PhotoBoothDownloadProblem? problem, bool offline = false)
    {
        lock (gate)
        {
            state = Disk() with
            {
                Phase = PhotoBoothDownloadPhase.Failed, Problem = problem, Offline = offline, Fetched = state.Fetched,
            };
        }
        Raise();
        return false;
    }

    private void Raise() => Changed?.Invoke(State);

    /// <summary>What the disk holds of the needed files.</summary>
    private PhotoBoothDownloadState Disk() => new(
        needed.All(Here) ? PhotoBoothDownloadPhase.Ready : PhotoBoothDownloadPhase.Missing,
        needed.Sum(Have), needed.Sum(file => file.Bytes), null, null, null, 0, 0, false);

    private static bool Here(PhotoBoothFile file)
        => new FileInfo(file.Path) is { Exists: true } info && info.Length == file.Bytes;

    /// <summary>Bytes of the file on disk: all of it when it is there, else what its part file holds.</summary>
    private static long Have(PhotoBoothFile file)
    {
        if (Here(file)) { return file.Bytes; }
        var part = new FileInfo(file.Path + ".part");
        return part.Exists ? Math.Min(part.Length, file.Bytes) : 0;
    }
}
