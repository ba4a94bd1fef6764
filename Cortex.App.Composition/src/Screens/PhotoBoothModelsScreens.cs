using System.Collections.Generic;
using Cortex.App.Settings;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.App.Screens;

/// <summary>Fixed download states for the photo booth's offline models, so the models card
/// renders without touching the disk or the network.</summary>
public static class PhotoBoothModelsScreens
{
    public const string Kind = "photo-booth-models";

    public const string EventRefused = "event-refused";

    public const string Row = "offline.booth_models.status";

    /// <summary>
    /// Only read by the error message. Keep it in step with the cases in Show.
    /// </summary>
    private const string States = "to-download, downloading, ready, bundle-offer, bundle-downloading";

    public const string BundleOffer = "bundle-offer";

    public const string BundleDownloading = "bundle-downloading";

    /// <summary>The fixed download size the fixtures report.</summary>
    public const long Total = 2_357_217_088L;

    /// <summary>The download state a fixture stands in with while it is shown.</summary>
    public static IPhotoBoothDownloads? Shown { get; private set; }

    /// <summary>The bundle the fixture drives over its own states; null outside the bundle
    /// states.</summary>
    public static PhotoBoothOfflineBundle? Bundle { get; private set; }

    /// <summary>The model state a bundle fixture reports, or null for the other states.</summary>
    public static string? ModelState(string state) => state switch
    {
        BundleOffer => "not-downloaded",
        BundleDownloading => "downloading",
        _ => null,
    };

    /// <summary>Stands in the named download state; null once it is shown, otherwise the
    /// problem.</summary>
    public static string? Show(string state, Cortex.App.Pages.Personalize.PersonalizeHubViewModel? personalize)
    {
        // Remaining follows (Total − Downloaded) / BytesPerSecond: (2_357_217_088 − 1_210_000_000)
        // / 8_500_000 ≈ 135 s, and (2_357_217_088 − 400_000_000) / 6_000_000 ≈ 326 s, which is 5
        // min 26 s. Change these values together.
        var fixedState = state switch
        {
            "to-download" or BundleOffer => new PhotoBoothDownloadState(
                PhotoBoothDownloadPhase.NotDownloaded, Downloaded: 0, Total: Total,
                BytesPerSecond: null, Remaining: null, Problem: null, Fetched: 0, Deletions: 0,
                Offline: false),
            "downloading" => new PhotoBoothDownloadState(
                PhotoBoothDownloadPhase.Downloading, Downloaded: 1_210_000_000, Total: Total,
                BytesPerSecond: 8_500_000, Remaining: TimeSpan.FromSeconds(135),
                Problem: null, Fetched: 0, Deletions: 0, Offline: false),
            BundleDownloading => new PhotoBoothDownloadState(
                PhotoBoothDownloadPhase.Downloading, Downloaded: 400_000_000, Total: Total,
                BytesPerSecond: 6_000_000, Remaining: TimeSpan.FromSeconds(5 * 60 + 26),
                Problem: null, Fetched: 0, Deletions: 0, Offline: false),
            "ready" => new PhotoBoothDownloadState(
                PhotoBoothDownloadPhase.Ready, Downloaded: Total, Total: Total,
                BytesPerSecond: null, Remaining: null, Problem: null, Fetched: 0, Deletions: 0,
                Offline: false),
            _ => null,
        };

        if (fixedState is null)
        {
            return $"unknown vision support state '{state}' ({States})";
        }

        var states = new Fixed(fixedState);
        Shown = states;
        // Cleared so a bundle left by an earlier bundle fixture does not linger behind a plain
        // state.
        Bundle = null;

        if (state is BundleOffer or BundleDownloading)
        {
            // An inert factory: no path and no disk check.
            var bundle = new PhotoBoothOfflineBundle(
                states,
                new Store(),
                    () => Task.FromResult<string?>(null),
                    () => Task.FromResult(false));

            // Waited on so the bundle has finished its check before it is published through
            // Bundle.
            bundle.CheckAsync().GetAwaiter().GetResult();

            if (state == BundleDownloading)
            {
                // Only the downloading fixture starts the bundle. The offer fixture stays at its
                // checked state.
                bundle.Start();
            }

            Bundle = bundle;
        }

        // Runs after Shown and Bundle are set, so whatever is read next sees the new fixture.
        personalize?.Forget("offline");

        return null;
    }

    /// <summary>Clears the fixture.</summary>
    public static void Hide(Cortex.App.Pages.Personalize.PersonalizeHubViewModel? personalize)
    {
        // With nothing shown there is nothing to forget, so personalize is left alone.
        if (Shown is null)
        {
            return;
        }

        Shown = null;
        Bundle = null;
        personalize?.Forget("offline");
    }

    /// <summary>
    /// An in-memory store, made fresh for each Show, so no bundle setting outlives the fixture or
    /// reaches disk.
    /// </summary>
    private sealed class Store : IKeyValueStore
    {
        private readonly Dictionary<string, string> values = [];

        public string? GetString(string key) => values.GetValueOrDefault(key);

        public void SetString(string key, string value) => values[key] = value;

        public void Remove(string key) => values.Remove(key);
    }

    /// <summary>
    /// Downloads frozen at one state: Changed never fires, GetAsync returns false at once, and
    /// Remove refuses.
    /// </summary>
    private sealed class Fixed(PhotoBoothDownloadState state) : IPhotoBoothDownloads
    {
        public PhotoBoothDownloadState State => state;

        public event Action<PhotoBoothDownloadState>? Changed
        {
            add
            {
            }

            remove
            {
            }
        }

        public Task<bool> GetAsync(CancellationToken stop) => Task.FromResult(false);

        public void Cancel()
        {
        }

        public bool Remove() => false;

        public void Refresh()
        {
        }
    }
}
