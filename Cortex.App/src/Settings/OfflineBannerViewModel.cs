/*
 * Backs the banner shown while settings.WorkOffline is on. It describes offline readiness and
 * offers Stop, Settings or Restart buttons. The shown flag tracks whether the bar is up. The
 * speech check runs only when the bar first appears, either at construction or when a settings
 * change turns offline work on, and not on every Changed. Readiness is worked out again on each
 * read from settings, the latest speech paths and the model row. Settings, model and speech-server
 * notices are passed through marshal before properties are raised. Dispose detaches the settings
 * and model handlers.
 */
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Settings;

/// <summary>
/// The banner shown while work offline is on, saying whether working offline is ready.
/// </summary>
public sealed class OfflineBannerViewModel : ObservableObject, IDisposable
{
    public const string Title = "Work offline is on";
    public const string StopLabel = "Stop working offline";
    public const string SettingsLabel = "Offline settings";
    public const string RestartLabel = "Restart speech server";
    public const string SpeechServerDown = "The assistant's speech server isn't answering";

    public ICommand StopCommand { get; }
    public ICommand SettingsCommand { get; }
    public ICommand RestartCommand { get; }

    public OfflineBannerViewModel(
        IDesktopControlSettings settings,
        OfflineModelRow model,
        System.Action openOfflineSettings,
        Action<System.Action>? marshal = null,
        Func<Task<LocalSpeechPaths>>? probe = null,
        TimeSpan? checkTimeout = null,
        Func<SpeechServerStore?>? speechServer = null,
        Func<SpeechServerDownloadState?>? download = null)
    {
        this.speechServer = speechServer ?? (() => null);
        this.download = download ?? (() => null);

        // When speechServer returns no store, the command does nothing.
        RestartCommand = new RelayCommand(() => this.speechServer()?.RestartAsync());

        this.settings = settings;
        this.model = model;
        this.marshal = marshal ?? (action => action());

        // When no probe is given, settings.CheckLocalSpeechAsync is used. Each finished check
        // raises every property through marshal.
        speech = new OfflineSpeechCheck(
            probe ?? settings.CheckLocalSpeechAsync,
            () => this.marshal(RaiseAll),
            checkTimeout);

        // Model changes that arrive while the bar is hidden are dropped. The next appearance
        // raises everything anyway.
        onModelChanged = _ => this.marshal(() =>
        {
            if (shown) RaiseAll();
        });

        StopCommand = new RelayCommand(() =>
        {
            // While demo-locked the command does nothing, as well as being hidden.
            if (!demoLocked) settings.WorkOffline = false;
        });
        SettingsCommand = new RelayCommand(openOfflineSettings);

        settings.Changed += OnSettingsChanged;
        if (model is not null) model.Changed += onModelChanged;

        // the bar starts unbuilt, so the mode may already be on when it appears
        shown = settings.WorkOffline;
        if (shown) CheckAsync();
    }

    public bool IsShown => settings.WorkOffline;

    /// <summary>
    /// workOffline is passed as true because readiness only matters while the banner is up.
    /// </summary>
    private OfflineReadiness Readiness => OfflineReadiness.Decide(
        workOffline: true,
        desktopControl: settings.DesktopControlEnabled,
        speech: speech.Paths,
        model: OfflineModelSnapshot.From(model));

    public string Detail
    {
        get
        {
            var readiness = Readiness;
            // Example: a Line of "X" and a Note of "Y" give "X. Y". When OffersRestart is true, ".
            // The assistant's speech server isn't answering" is added to the end.
            var line = readiness?.Note is { } note ? $"{readiness.Line}. {note}" : Readiness.Line;
            return OffersRestart ? $"{line}. {SpeechServerDown}" : line;
        }
    }

    public string SpokenText => $"Work offline is on. {Detail}";

    /// <summary>For the demo: the bar shows no buttons.</summary>
    public bool IsDemoLocked
    {
        get => demoLocked;
        set
        {
            // Set reports whether the value changed. The button flags are raised only on a real
            // change.
            if (!Set(ref demoLocked, value)) return;
            Raise(nameof(OffersStop));
            Raise(nameof(OffersSettings));
        }
    }

    public bool OffersStop => !demoLocked;

    /// <summary>
    /// Settings is offered only when offline work is not ready, some action exists and Restart
    /// isn't offered, so the two buttons never show together.
    /// </summary>
    public bool OffersSettings => !demoLocked
        && Readiness is { IsReady: false, HasAction: true }
        && !OffersRestart;

    /// <summary>The assistant's own speech server is gone.</summary>
    public bool OffersRestart => speechServer() is { NeedsRestart: true };

    private readonly IDesktopControlSettings settings;
    private readonly OfflineModelRow model;
    private readonly Action<System.Action> marshal;
    private readonly OfflineSpeechCheck speech;
    private readonly Action<LocalModelStatus> onModelChanged;
    private readonly Func<SpeechServerStore?> speechServer;
    private readonly Func<SpeechServerDownloadState?> download;
    private bool shown;
    private bool demoLocked;

    public void SpeechServerChanged() => marshal(() =>
    {
        if (shown) RaiseAll();
    });

    /// <summary>
    /// The text is empty when there is no download state or QuietLine gives nothing. Otherwise it
    /// is indented by two spaces.
    /// </summary>
    public string DownloadLine => download() is { } state && SpeechServerDownloadText.QuietLine(state) is { } line
        ? $"  {line}"
        : "";

    public bool HasDownloadLine => DownloadLine.Length > 0;

    public void SpeechServerDownloadChanged() => marshal(() =>
    {
        if (!shown) return;
        Raise(nameof(DownloadLine));
        Raise(nameof(HasDownloadLine));
    });

    /// <summary>Checks what is on the computer - and nothing else.</summary>
    public Task CheckAsync() => settings.WorkOffline ? speech.RunAsync() : Task.CompletedTask;

    /// <summary>
    /// This uses AgainAsync instead of RunAsync and, like CheckAsync, does nothing while offline
    /// work is off.
    /// </summary>
    public Task RecheckAsync() => settings.WorkOffline ? speech.AgainAsync() : Task.CompletedTask;

    public void Dispose()
    {
        settings.Changed -= OnSettingsChanged;
        if (model is not null) model.Changed -= onModelChanged;
    }

    private void OnSettingsChanged() => marshal(() =>
    {
        // Changed is raised freely - check only when the bar appears
        var appeared = settings.WorkOffline && !shown;
        shown = settings.WorkOffline;
        RaiseAll();
        if (appeared) CheckAsync();
    });
}
