using Cortex.App.DemoMode;
using Cortex.App.Modes.Tour;
using Cortex.App.Pages.Home;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Recent;
using Cortex.App.Pages.Search;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop;
using Cortex.Core.Features.ResearchJobs;

namespace Cortex.App.Composition;

/// <summary>The Studio window's Recent, Search and Personalize pages.</summary>
public sealed partial class ShellPages
{
    private readonly ResearchJobsStore jobs;
    private bool recentShown;

    public ShellPages(HomeViewModel home, RecentViewModel recent, GlobalSearchViewModel search,
        PersonalizeHubViewModel personalize, ResearchJobsStore jobs, DemoModeStore demoMode,
        PhotoBoothEventMode photoBoothEvent, ShellViewModel shell, IKeyValueStore settings,
        Action<string> log, TimeProvider? time = null)
        : this(home)
    {
        Recent = recent;
        Search = search;
        Personalize = personalize;
        this.jobs = jobs;
        this.shell = shell;
        this.log = log;
        this.settings = settings;
        DemoMode = demoMode;
        demoWorkOffline = new DemoWorkOffline(settings, log);
        // Work offline follows demo mode from now on; the switch itself is handed over by AttachDemoWorkOffline.
        demoWorkOffline.Follow(demoMode.IsOn);
        demoMode.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(DemoModeStore.IsOn)) demoWorkOffline.Follow(demoMode.IsOn);
        };
        PhotoBoothEvent = photoBoothEvent;
        BuildGuidedTour(settings, time ?? TimeProvider.System);
        // A booth event ends a running tour before it takes over.
        photoBoothEvent.EndTour = () =>
        {
            if (GuidedTour.IsRunning) GuidedTour.End(ModeTourEndWhy.EndTour);
        };
    }

    public RecentViewModel Recent { get; }

    public GlobalSearchViewModel Search { get; }

    public PersonalizeHubViewModel Personalize { get; }

    /// <summary>The user signed in: Home and Recent load what the account holds.</summary>
    public void SignedIn()
    {
        Home.Refresh();
        Recent.Refresh();
    }

    /// <summary>The user signed out: Recent stops asking the service, and Home re-decides without an account.</summary>
    public void SignedOut()
    {
        recentShown = false;
        Recent.StopPolling();
        Home.Refresh();
    }

    /// <summary>
    /// Recent asks the service while it is the page on show to a signed-in user, and stops when it is not;
    /// it refreshes each time it comes into view.
    /// </summary>
    public void ReflectVisibility(ShellDestination destination, bool signedIn)
    {
        var shown = signedIn && destination == ShellDestination.Recent;
        if (shown == recentShown) return;
        recentShown = shown;
        if (shown)
        {
            Recent.Refresh();
            Recent.StartPolling();
        }
        else
        {
            Recent.StopPolling();
        }
    }

    /// <summary>The newest finished job's result (its summary); null when no finished job has one.</summary>
    public string? LastJobResult() => NewestResult(jobs.State);

    internal static string? NewestResult(ResearchJobsState state) => state.Jobs
        .Where(job => job.IsDone && !string.IsNullOrWhiteSpace(job.Summary))
        .OrderByDescending(job => job.CompletedDate ?? DateTimeOffset.MinValue)
        .FirstOrDefault()?.Summary;
}
