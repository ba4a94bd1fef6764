using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.App.Settings;

/// <summary>
/// The one-time photo-booth vision support on the add-offline-model page: an
/// include-it switch, one combined download with the offline model when it is
/// included, and progress that covers both.
/// </summary>
public sealed class PhotoBoothOfflineBundle
{
    /// <summary>The key that stores the "with work offline" choice.</summary>
    public const string IncludedKey = "photo_booth.with_work_offline";
    public const string IncludeLabel = "Include vision support";

    public PhotoBoothOfflineBundle(IPhotoBoothDownloads downloads, IKeyValueStore store,
        Func<Task<string?>> unfit, Func<Task<bool>> get, Action<string>? log = null,
        TimeProvider? time = null)
    {
        this.downloads = downloads;
        this.store = store;
        this.unfit = unfit;
        this.get = get;
        this.log = log ?? (_ => { });
        pace = new DownloadPace(time);
        downloads.Changed += _ => Changed?.Invoke();
    }

    /// <summary>Redraw the card's cells.</summary>
    public event Action? Changed;

    /// <summary>Whether the switch is worth showing: this device can take it, and it is not ready already.</summary>
    public bool Offered => fits && downloads.State.Phase != PhotoBoothDownloadPhase.Ready;

    /// <summary>Whether it comes along. Turning it off stops a combined download that is running.</summary>
    public bool Included
    {
        // Anything but "0" counts as included, so a missing key means on.
        get => store.GetString(IncludedKey) != "0";
        set
        {
            if (value == Included) { return; }
            store.SetString(IncludedKey, value ? "1" : "0");
            log($"[photo-booth] with work offline included={(value ? 1 : 0)}");
            bool stop;
            // Only cancels a download this bundle started through Start; a vision download started
            // any other way keeps running.
            lock (gate) { stop = !value && inGo && downloads.State.Runs; }
            if (stop) { downloads.Cancel(); }
            Changed?.Invoke();
        }
    }

    /// <summary>Bytes still to put on the disk, for folding into a free-space read.</summary>
    public long Remaining => downloads.State.Remaining;

    /// <summary>Asks whether this device can take the vision support, then redraws.</summary>
    public async Task CheckAsync()
    {
        string? reason;
        try
        {
            // Without the captured context, Changed may be raised off the calling thread.
            reason = await unfit().ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            // A check that throws counts as no reason against, so the switch can still be offered.
            reason = null;
        }
        fits = reason is null;
        Changed?.Invoke();
    }

    /// <summary>
    /// Rechecks after work offline is turned on and, when the vision support is
    /// offered, included and not already downloading, starts the download.
    /// </summary>
    public async Task WorkOfflineTurnedOnAsync()
    {
        await CheckAsync().ConfigureAwait(false);
        // Skips when the vision download already runs, so it is never started twice.
        if (!Offered || !Included || downloads.State.Runs) { return; }
        log("[photo-booth] download with work offline");
        Start();
    }

    /// <summary>Starts the combined download and redraws.</summary>
    public void Start()
    {
        // inGo is set before the download starts, so Together counts it from its first reading.
        lock (gate) { inGo = true; }
        get();
        Changed?.Invoke();
    }

    /// <summary>Backs out of the combined download and stops the vision support download.</summary>
    public void Cancel()
    {
        lock (gate) { inGo = false; }
        downloads.Cancel();
    }

    /// <summary>
    /// One size and one fraction for the whole download: the offline model's
    /// bytes and the vision support's together. Null when no combined download
    /// is running.
    /// </summary>
    public PhotoBoothDownloadState? Together(OfflineModelSnapshot? model)
    {
        var state = downloads.State;
        // A model that is still checking counts as running.
        bool modelRunning = model is { Phase: LocalModelPhase.Checking or LocalModelPhase.Downloading };

        // boothBytes is updated before the inGo check, so the size is known even before a combined
        // download starts.
        lock (gate)
        {
            // Outside the runtime stage the total is the vision support's size;
            // remembered for the turns where it is not.
            if (!state.Runtime) { boothBytes = state.Total; }
            if (!inGo || !Included) { return null; }

            // Neither download is running any more: the combined download is over.
            if (!state.Runs && !modelRunning)
            {
                // Resets the state and the pace samples, so the next combined download's rate is
                // not read from old samples.
                inGo = false;
                goModelBytes = 0;
                pace.Clear();
                return null;
            }

            if (modelRunning)
            {
                // Keeps the model's size while it runs, so the total holds after the model's own
                // snapshot stops reporting.
                goModelBytes = model!.Bytes;
            }
            // While the model runs, its done bytes are the fraction times its size: 0.25 of 800 MB
            // is 200 MB. After it stops, it counts as complete at the last size seen.
            long modelDone = modelRunning ? (long)((model!.Fraction ?? 0) * model.Bytes) : goModelBytes;
            bool fetch = state.Runs || state.Phase == PhotoBoothDownloadPhase.Ready;
            // During the runtime stage the vision support counts nothing as done. Once Ready, it
            // counts its full remembered size.
            long boothDone = !fetch ? 0
                : state.Runtime ? 0
                : state.Phase == PhotoBoothDownloadPhase.Ready ? boothBytes
                : state.Done;
            // Example: an 800 MB model plus 200 MB of vision support gives 1000 MB. Before the
            // vision fetch runs or is ready, the total is only the 800 MB.
            long boothTotal = goModelBytes + (fetch ? boothBytes : 0);
            // Never more than the total.
            long done = Math.Min(boothTotal, modelDone + boothDone);

            (long? bytesPerSecond, TimeSpan? left) = pace.Read(done, boothTotal);
            return new PhotoBoothDownloadState(
                PhotoBoothDownloadPhase.Downloading, done, boothTotal, bytesPerSecond, left,
                null, 0, 0, false);
        }
    }

    /// <summary>The sentence for the combined download's size.</summary>
    public static string Needs(long modelBytes, long boothBytes)
        => $"Work offline needs a one-time download: offline model {VisionSupportText.Size(modelBytes)} + vision support {VisionSupportText.Size(boothBytes)} = {VisionSupportText.Size(modelBytes + boothBytes)}";

    /// <summary>Text for the model's ring while only the runtime stage remains.</summary>
    public static string GettingReady(PhotoBoothDownloadState together)
        => $"Getting ready: {VisionSupportText.Progress(together)}";

    private readonly IPhotoBoothDownloads downloads;
    private readonly IKeyValueStore store;
    private readonly Func<Task<string?>> unfit;
    private readonly Func<Task<bool>> get;
    private readonly Action<string> log;
    private readonly DownloadPace pace;
    private bool fits;

    private readonly object gate = new();
    private bool inGo;
    private long goModelBytes;
    private long boothBytes;
}
