/*
 * RunAsync lets one run in at a time, asks the API for the bundle and, depending on the kind of
 * request, stops at Idle, UpdateAvailable or a metered hold, or goes on to FetchAsync. FetchAsync
 * resumes the .zip beside the server's folder, hashes it, unpacks it into .new and swaps folders
 * through .old. Every step is published through Set, which raises Changed. Cancel,
 * StopForWorkOffline and Reset cancel the running token and record in heldAs the state the
 * cancellation handler then shows. Failures end in a Blocked state with a problem and, once the
 * version is known, a Failed report.
 */
using System.Security.Cryptography;
using System.Text.Json;
using Cortex.Core.Features.Privacy;
using Cortex.Wire.SpeechServer;

namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Gets the assistant's speech server from the cloud: asks which bundle this PC gets, fetches it
/// (picking up where an earlier fetch stopped), checks it against its checksum, unpacks it beside
/// the server's folder and puts it in place, keeping the license and models already there. Each
/// step shows in <see cref="State"/>; the start, end or failure is reported to the cloud.
/// </summary>
public sealed class SpeechServerDownload
{
    /// <summary>
    /// The settings key for the installed version; it is written only after a successful switch.
    /// </summary>
    private const string VersionKey = "offline.speech_server.downloaded_version";
    /// <summary>
    /// Read size for both downloading and hashing, matching the disk's stream buffer.
    /// </summary>
    private const int Chunk = 81920;

    private readonly string home;
    private readonly ISpeechServerBundleApi api;
    private readonly ISpeechServerBundleFetch fetch;
    private readonly ISpeechServerDisk disk;
    private readonly IUserSettings settings;
    private readonly Func<bool> metered;
    private readonly Func<bool> offline;
    private readonly Func<SpeechServerMachineFacts?> facts;
    private readonly Func<CancellationToken, Task<bool>> stopServer;
    private readonly Action startServer;
    private readonly Action<string> log;
    private readonly TimeProvider time;
    /// <summary>
    /// Guards state, running and heldAs; Changed is raised after the lock is released.
    /// </summary>
    private readonly object gate = new();

    private SpeechServerDownloadState state = SpeechServerDownloadState.Idle;
    /// <summary>
    /// Non-null while a run is going; it is the source Stop cancels.
    /// </summary>
    private CancellationTokenSource? running;
    /// <summary>
    /// The state to show when a run ends by cancellation; cleared at every start.
    /// </summary>
    private SpeechServerDownloadState? heldAs;

    private enum Ask { Offer, Download, Again, Update }

    /// <param name="home">The server's folder; the archive and the unpacked copy sit beside it.</param>
    /// <param name="metered">Whether the connection is metered; an offer then waits.</param>
    /// <param name="offline">Whether the PC looks offline; never when not given.</param>
    /// <param name="facts">The PC's processor and NPU, for the reports; none when not given.</param>
    /// <param name="stopServer">Stops the server running from the folder; false when none ran. Nothing runs when not given.</param>
    /// <param name="startServer">Starts the server again after a switch.</param>
    /// <param name="time">The clock progress is throttled by; the system's when not given.</param>
    public SpeechServerDownload(string home, ISpeechServerBundleApi api, ISpeechServerBundleFetch fetch, ISpeechServerDisk disk,
        IUserSettings settings, Func<bool> metered, Func<bool>? offline = null, Func<SpeechServerMachineFacts>? facts = null,
        Func<CancellationToken, Task<bool>>? stopServer = null, Action? startServer = null, Action<string>? log = null,
        TimeProvider? time = null)
    {
        this.home = home;
        this.api = api;
        this.fetch = fetch;
        this.disk = disk;
        this.settings = settings;
        this.metered = metered;
        this.offline = offline ?? (() => false);
        // With no facts given, reports carry no processor or NPU names.
        this.facts = facts is null ? () => null : () => facts();
        this.stopServer = stopServer ?? (_ => Task.FromResult(false));
        this.startServer = startServer ?? (() => { });
        this.log = log ?? (_ => { });
        this.time = time ?? TimeProvider.System;
    }

    /// <summary>The state changed.</summary>
    public event Action? Changed;

    /// <summary>A downloaded server was put in place.</summary>
    public event Action? Installed;

    /// <summary>
    /// Read under the lock because runs update it from other threads.
    /// </summary>
    public SpeechServerDownloadState State { get { lock (gate) return state; } }

    public bool IsRunning => State.Runs;

    /// <summary>The version this download last put in place; null before it has.</summary>
    public string? DownloadedVersion => settings.Get(VersionKey);

    /// <summary>
    /// For a home of C:\speech\server these are server.zip, server.zip.version, server.new and
    /// server.old in C:\speech.
    /// </summary>
    private string ZipPath => home + ".zip";
    private string ZipVersionPath => home + ".zip.version";
    private string Staging => home + ".new";
    private string Old => home + ".old";

    /// <summary>Offered by the assistant: downloads unless this version is in place or the connection is metered.</summary>
    public Task OfferAsync() => RunAsync(Ask.Offer);

    /// <summary>The row's button: downloads whatever the connection.</summary>
    public Task DownloadAsync() => RunAsync(Ask.Download);

    /// <summary>Downloads the current version again from the start, even when it is in place.</summary>
    public Task DownloadAgainAsync() => RunAsync(Ask.Again);

    /// <summary>Asks whether a newer server than the one downloaded is out, without fetching it.</summary>
    public Task CheckForUpdateAsync() => RunAsync(Ask.Update);

    /// <summary>Stops the download; the row then offers it again.</summary>
    public void Cancel() => Stop(new(SpeechServerDownloadStep.NotInstalled));

    /// <summary>Work offline turned off: stops the download and holds it.</summary>
    public void StopForWorkOffline() => Stop(new(SpeechServerDownloadStep.Stopped, Total: State.Total));

    /// <summary>Signed out: stops any download and forgets where it stood.</summary>
    public void Reset()
    {
        // When a run was stopped, Idle arrives through the cancellation handler; otherwise it is
        // set here directly.
        if (!Stop(SpeechServerDownloadState.Idle)) Set(SpeechServerDownloadState.Idle);
    }

    private bool Stop(SpeechServerDownloadState held)
    {
        lock (gate)
        {
            // Once the new server is being switched in, it is too late to stop.
            if (running is null || state.Step == SpeechServerDownloadStep.Switching) return false;
            heldAs = held;
            running.Cancel();
            return true;
        }
    }

    private async Task RunAsync(Ask ask)
    {
        CancellationTokenSource cts;
        lock (gate)
        {
            // A request while a run is going returns at once, without waiting for that run.
            if (running is not null) return;
            running = cts = new CancellationTokenSource();
            heldAs = null;
        }
        var started = time.GetTimestamp();
        // Stays null until a bundle is accepted; this decides between Offline and Interrupted and
        // whether a failure is reported.
        string? version = null;
        try
        {
            Set(new(SpeechServerDownloadStep.Preparing));
            if (offline())
            {
                Set(Blocked(SpeechServerDownloadProblem.Offline));
                return;
            }
            var bundle = await api.BundleAsync(cts.Token).ConfigureAwait(false);
            if (!Valid(bundle))
            {
                Set(Blocked(SpeechServerDownloadProblem.Invalid));
                return;
            }
            var installed = DownloadedVersion;
            // UpdateAvailable needs something installed with a different version; with nothing
            // installed the check ends at Idle.
            if (ask == Ask.Update)
            {
                Set(installed is not null && installed != bundle.Version
                    ? new(SpeechServerDownloadStep.UpdateAvailable, Total: bundle.Size)
                    : SpeechServerDownloadState.Idle);
                return;
            }
            // The same-version skip and the metered hold apply only to offers; Download and Again
            // go ahead regardless.
            if (ask == Ask.Offer && installed == bundle.Version)
            {
                Set(SpeechServerDownloadState.Idle);
                return;
            }
            if (ask == Ask.Offer && metered())
            {
                Set(new(SpeechServerDownloadStep.Stopped, Total: bundle.Size, Metered: true));
                return;
            }
            version = bundle.Version;
            await FetchAsync(bundle, ask == Ask.Again, started, cts.Token).ConfigureAwait(false);
        }
        catch (SpeechServerBundleRefused refused)
        {
            log("[speech-server] download refused reason=" + refused.Reason);
            Set(refused.Reason switch
            {
                SpeechServerBundleRefusal.NotForYou => new(SpeechServerDownloadStep.NotEnabled),
                SpeechServerBundleRefusal.NoBundle => Blocked(SpeechServerDownloadProblem.NoBundle),
                SpeechServerBundleRefusal.Invalid => Blocked(SpeechServerDownloadProblem.Invalid),
                _ => Blocked(SpeechServerDownloadProblem.Unavailable),
            });
        }
        catch (OperationCanceledException) when (cts.IsCancellationRequested)
        {
            Set(HeldAs());
        }
        catch (HttpRequestException e)
        {
            log("[speech-server] download failed: " + e.Message);
            var problem = version is null ? SpeechServerDownloadProblem.Offline : SpeechServerDownloadProblem.Interrupted;
            // Keeps the bytes already counted, so the row can show how far the download got.
            Set(Blocked(problem) with { Done = State.Done, Total = State.Total });
            if (version is not null) await PostAsync(version, SpeechServerDownloadEvent.Failed, started, reason: Reason(problem)).ConfigureAwait(false);
        }
        catch (Exception e) when (e is IOException or JsonException)
        {
            log("[speech-server] download failed: " + e.Message);
            var problem = version is null ? SpeechServerDownloadProblem.Invalid : SpeechServerDownloadProblem.Interrupted;
            Set(Blocked(problem) with { Done = State.Done, Total = State.Total });
            if (version is not null) await PostAsync(version, SpeechServerDownloadEvent.Failed, started, reason: Reason(problem)).ConfigureAwait(false);
        }
        finally
        {
            // Cleared in finally so the next request can start whatever happened.
            lock (gate) running = null;
            cts.Dispose();
        }
    }

    private async Task FetchAsync(SpeechServerBundle bundle, bool again, long started, CancellationToken ct)
    {
        var size = bundle.Size;
        // A part left by another version, or a fresh start asked for, begins again from nothing.
        if (again || disk.ReadText(ZipVersionPath) != bundle.Version)
        {
            disk.DeleteFile(ZipPath);
            disk.WriteText(ZipVersionPath, bundle.Version);
        }
        var have = disk.Length(ZipPath);
        // A file longer than the bundle can't be a prefix of it, so it starts over.
        if (have > size)
        {
            disk.DeleteFile(ZipPath);
            have = 0;
        }
        // Only the missing bytes must fit: for 500 MB with 200 MB on disk, 300 MB free is enough.
        // Unknown free space skips the check.
        if (disk.FreeBytes(Beside) is { } free && free < size - have)
        {
            Set(Blocked(SpeechServerDownloadProblem.DiskSpace) with { Total = size, Needed = size - have });
            await PostAsync(bundle.Version, SpeechServerDownloadEvent.Failed, started, reason: "disk_space").ConfigureAwait(false);
            return;
        }

        await PostAsync(bundle.Version, SpeechServerDownloadEvent.Started, started).ConfigureAwait(false);
        log($"[speech-server] download version={bundle.Version} from={have} size={size}");
        Set(Downloading(have, size));
        // A complete archive skips the fetch and goes straight to the checksum.
        if (have < size)
        {
            var answer = await fetch.OpenAsync(new Uri(bundle.Url), have, ct).ConfigureAwait(false);
            if (answer.Answer != SpeechServerFetchAnswer.Served || answer.Body is null)
            {
                Set(Blocked(SpeechServerDownloadProblem.Unavailable) with { Done = have, Total = size });
                await PostAsync(bundle.Version, SpeechServerDownloadEvent.Failed, started, have,
                    answer.Reason ?? "http_" + answer.Status).ConfigureAwait(false);
                return;
            }
            var throttle = new SpeechServerProgressThrottle(time);
            await using (var body = answer.Body)
            await using (var sink = disk.Write(ZipPath, append: have > 0))
            {
                var buffer = new byte[Chunk];
                int read;
                // Each read is capped at the bytes still missing, so the file never grows past the
                // bundle's size; the loop also ends when the stream does.
                while (have < size && (read = await body.ReadAsync(buffer.AsMemory(0, (int)Math.Min(Chunk, size - have)), ct).ConfigureAwait(false)) > 0)
                {
                    await sink.WriteAsync(buffer.AsMemory(0, read), ct).ConfigureAwait(false);
                    have += read;
                    if (throttle.Due()) Set(Downloading(have, size));
                }
            }
            // Progress is published once more after the loop, whatever the throttle allowed.
            Set(Downloading(have, size));
            // A stream that ended early leaves the part on disk, so the next run resumes from it.
            if (have < size)
            {
                Set(Blocked(SpeechServerDownloadProblem.Interrupted) with { Done = have, Total = size });
                await PostAsync(bundle.Version, SpeechServerDownloadEvent.Failed, started, have, "interrupted").ConfigureAwait(false);
                return;
            }
        }

        if (!await VerifyAsync(bundle, ct).ConfigureAwait(false))
        {
            // Both the archive and its version file go, so the next run fetches from nothing.
            disk.DeleteFile(ZipPath);
            disk.DeleteFile(ZipVersionPath);
            Set(Blocked(SpeechServerDownloadProblem.Checksum) with { Total = size });
            await PostAsync(bundle.Version, SpeechServerDownloadEvent.Failed, started, size, "checksum").ConfigureAwait(false);
            return;
        }

        if (Unpack(bundle, ct) is { } problem)
        {
            Set(problem);
            await PostAsync(bundle.Version, SpeechServerDownloadEvent.Failed, started, size, Reason(problem.Problem)).ConfigureAwait(false);
            return;
        }

        // From here the switch is not stopped part-way.
        var stopped = await stopServer(CancellationToken.None).ConfigureAwait(false);
        Set(new(stopped ? SpeechServerDownloadStep.Switching : SpeechServerDownloadStep.Installing));
        try
        {
            // The license and models move from the live folder into staging, so they survive the
            // swap.
            foreach (var kept in new[] { "license", "models" })
            {
                var from = Path.Combine(home, kept);
                if (disk.Exists(from)) disk.Move(from, Path.Combine(Staging, kept));
            }
            // Any leftover .old is removed, the live folder becomes .old, staging becomes live,
            // and .old is removed.
            disk.DeleteFolder(Old);
            if (disk.Exists(home)) disk.Move(home, Old);
            disk.Move(Staging, home);
            disk.DeleteFolder(Old);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            log("[speech-server] install failed: " + e.Message);
            Set(Blocked(SpeechServerDownloadProblem.Install) with { Total = size });
            await PostAsync(bundle.Version, SpeechServerDownloadEvent.Failed, started, size, "install").ConfigureAwait(false);
            // The server is restarted only when this run stopped it.
            if (stopped) startServer();
            return;
        }
        // The version is recorded before the archive is deleted.
        settings.Set(VersionKey, bundle.Version);
        disk.DeleteFile(ZipPath);
        disk.DeleteFile(ZipVersionPath);
        if (stopped) startServer();
        await PostAsync(bundle.Version, SpeechServerDownloadEvent.Completed, started, size).ConfigureAwait(false);
        log($"[speech-server] download installed version={bundle.Version}");
        Set(SpeechServerDownloadState.Idle);
        Installed?.Invoke();
    }

    /// <summary>Hashes the archive on disk; whether it matches the bundle's SHA-256.</summary>
    private async Task<bool> VerifyAsync(SpeechServerBundle bundle, CancellationToken ct)
    {
        Set(new(SpeechServerDownloadStep.Verifying, 0, 0, bundle.Size));
        var throttle = new SpeechServerProgressThrottle(time);
        using var hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA256);
        await using (var read = disk.Read(ZipPath))
        {
            var buffer = new byte[Chunk];
            long done = 0;
            int count;
            while ((count = await read.ReadAsync(buffer, ct).ConfigureAwait(false)) > 0)
            {
                hash.AppendData(buffer, 0, count);
                done += count;
                if (throttle.Due()) Set(new(SpeechServerDownloadStep.Verifying, Percent(done, bundle.Size), done, bundle.Size));
            }
        }
        // The hex digest is compared without regard to case.
        return Convert.ToHexString(hash.GetHashAndReset()).Equals(bundle.Sha256, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Unpacks the archive beside the server's folder; the state to stop at when it can't.</summary>
    private SpeechServerDownloadState? Unpack(SpeechServerBundle bundle, CancellationToken ct)
    {
        Set(new(SpeechServerDownloadStep.Unpacking, 0, 0, bundle.Size));
        var entries = disk.Entries(ZipPath);
        var prefix = Prefix(entries);
        // The unpacked tree must have the manifest at its root, or the archive is refused before
        // anything is written.
        if (!entries.Any(entry => entry.Name == prefix + SpeechServerManifest.FileName))
            return Blocked(SpeechServerDownloadProblem.Install) with { Total = bundle.Size };
        // Sums uncompressed sizes for the space check and unpack progress.
        var total = entries.Sum(entry => entry.Length);
        if (disk.FreeBytes(Beside) is { } free && free < total)
            return Blocked(SpeechServerDownloadProblem.DiskSpace) with { Total = bundle.Size, Needed = total };
        // Clears any earlier staging, so no stale files mix into the new copy.
        disk.DeleteFolder(Staging);
        var throttle = new SpeechServerProgressThrottle(time);
        long done = 0;
        disk.Unzip(ZipPath, prefix, Staging, count =>
        {
            done += count;
            if (throttle.Due()) Set(new(SpeechServerDownloadStep.Unpacking, Percent(done, total), done, total));
        }, ct);
        return null;
    }

    /// <summary>The one folder every entry sits in ("olympus/"), or none when they don't share one.</summary>
    private static string Prefix(IReadOnlyList<SpeechServerZipEntry> entries)
    {
        // "olympus/a" and "olympus/b/c" give "olympus/". If any entry has no '/', or the first
        // segments differ, the prefix is empty and entries are unpacked as named.
        var first = entries.Select(entry => entry.Name.Split('/')[0]).Distinct().ToList();
        return first.Count == 1 && entries.All(entry => entry.Name.Contains('/')) ? first[0] + "/" : "";
    }

    private async Task PostAsync(string version, SpeechServerDownloadEvent what, long started, long? bytes = null, string? reason = null)
    {
        // Machine facts are read fresh for each report.
        var pc = facts();
        try
        {
            await api.PostAsync(new SpeechServerDownloadEventRequest
            {
                Version = version,
                Event = what,
                Bytes = bytes,
                Ms = what == SpeechServerDownloadEvent.Started ? null : (long)time.GetElapsedTime(started).TotalMilliseconds,
                Cpu = Cut(pc?.Cpu, SpeechServerWire.DeviceMax),
                Npu = Cut(pc?.Npus.FirstOrDefault()?.Name, SpeechServerWire.DeviceMax),
                Reason = Cut(reason, SpeechServerWire.ReasonMax),
            }, CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception e) when (e is HttpRequestException or IOException or OperationCanceledException)
        {
            log("[speech-server] report failed: " + e.Message);
        }
    }

    /// <summary>
    /// A usable bundle has a non-blank version within the wire limit, a 64-character hex SHA-256, a
    /// size from 1 up to the limit and an absolute URL.
    /// </summary>
    private static bool Valid(SpeechServerBundle bundle)
        => !string.IsNullOrWhiteSpace(bundle.Version) && bundle.Version.Length <= SpeechServerWire.VersionMax
        && bundle.Sha256 is { Length: 64 } && bundle.Sha256.All(Uri.IsHexDigit)
        && bundle.Size > 0 && bundle.Size <= SpeechServerWire.BytesMax
        && Uri.TryCreate(bundle.Url, UriKind.Absolute, out _);

    /// <summary>
    /// The folder holding home, where the archive and staging copy go; home itself when it has no
    /// parent.
    /// </summary>
    private string Beside => Path.GetDirectoryName(home) ?? home;

    /// <summary>
    /// A cancel with nothing recorded ends at NotInstalled.
    /// </summary>
    private SpeechServerDownloadState HeldAs() { lock (gate) return heldAs ?? new(SpeechServerDownloadStep.NotInstalled); }

    private static SpeechServerDownloadState Downloading(long done, long total)
        => new(SpeechServerDownloadStep.Downloading, Percent(done, total), done, total);

    private static SpeechServerDownloadState Blocked(SpeechServerDownloadProblem problem)
        => new(SpeechServerDownloadStep.Blocked, Problem: problem);

    /// <summary>
    /// 250 of 1000 bytes gives 25; a total of 0 or less gives 0.
    /// </summary>
    private static int Percent(long done, long total) => total <= 0 ? 0 : (int)(done * 100 / total);

    /// <summary>
    /// DiskSpace and NoBundle get snake_case names; the rest are the lower-case enum name, e.g.
    /// "interrupted".
    /// </summary>
    private static string Reason(SpeechServerDownloadProblem problem) => problem switch
    {
        SpeechServerDownloadProblem.DiskSpace => "disk_space",
        SpeechServerDownloadProblem.NoBundle => "no_bundle",
        _ => problem.ToString().ToLowerInvariant(),
    };

    /// <summary>
    /// Cuts text to at most the given length; null passes through.
    /// </summary>
    private static string? Cut(string? text, int most) => text is null || text.Length <= most ? text : text[..most];

    /// <summary>
    /// The state is swapped under the lock, and handlers run after it is released.
    /// </summary>
    private void Set(SpeechServerDownloadState next)
    {
        lock (gate) state = next;
        Changed?.Invoke();
    }
}
