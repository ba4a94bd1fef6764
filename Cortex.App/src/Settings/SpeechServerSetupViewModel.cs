using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Cortex.App.Pages.Recent;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Settings;

/// <summary>
/// The Settings page's "Speech server" section: what runs the on-device
/// transcription, whether it's running, and what it takes to run it:
/// Deepgram's model folder and a license for the voice models.
///
/// Nothing here runs anything. Setting this up copies the files out of the
/// folder Deepgram's model bundles arrive as and writes the wiring file.
/// Which of those happens, and the status line that says which, is
/// <see cref="SpeechServerStore"/>'s; this page only shows it and asks.
/// </summary>
public sealed class SpeechServerSetupViewModel : ObservableObject, IDisposable {
    private readonly SpeechServerStore store;
    private readonly Action<Action> marshal;
    private readonly Action<string>? openUri;
    private readonly Func<bool> wanted;
    private readonly Action changed;
    private readonly Action ready;
    private readonly PropertyChangedEventHandler downloadChanged;
    private bool started;

    private enum SpeechServerAction {
        None,
        /// <summary>The download's own action: <see cref="SpeechServerDownloadViewModel"/>'s.</summary>
        Download,
        /// <summary>Picking the license or models folder that's missing.</summary>
        AddFiles,
        /// <summary>Copies the files out, then writes the wiring file and starts the server.</summary>
        SetUp,
        /// <summary>Starts the server again, once and on purpose.</summary>
        Start,
        /// <summary>Retries a copy or a start that failed.</summary>
        TryAgain,
        /// <summary>Uses the other server already listening on the port instead.</summary>
        UseYours,
        /// <summary>Starts Cortex's server instead of the one you named.</summary>
        UseCortex,
        /// <summary>AMD's software or NPU driver isn't installed: opens AMD's software page.</summary>
        GetAmdSoftware,
    }

    /// <summary><paramref name="marshal"/> puts work on the UI thread; the store raises its event from
    /// whatever thread worked. Tests call through directly.</summary>
    /// <param name="openUri">Opens AMD's software page; <c>null</c> where there's no browser to open, and
    /// the action then isn't offered.</param>
    /// <param name="download">The Cortex speech server's download; <c>null</c> where this build can't offer it.</param>
    /// <param name="wanted">Whether something's asking for the server now; always true when not given.</param>
    public SpeechServerSetupViewModel(SpeechServerStore store, Action<Action>? marshal = null, Action<string>? openUri = null,
        SpeechServerDownloadViewModel? download = null, Func<bool>? wanted = null) {
        this.store = store;
        // With no marshal given, work runs inline on the calling thread.
        this.marshal = marshal ?? (action => action());
        this.openUri = openUri;
        this.wanted = wanted ?? (() => true);
        Download = download;
        // Kept in fields so that Dispose removes the same delegate instances that Start added. A
        // fresh lambda there would not unsubscribe anything. The store's events go through
        // marshal, but the download's PropertyChanged calls RaiseAll directly.
        changed = () => this.marshal(RaiseAll);
        ready = () => this.marshal(() => Answering?.Invoke());
        downloadChanged = (_, _) => RaiseAll();

        ActionCommand = new RelayCommand(Act);

        RestartCommand = new RelayCommand(() => store.RestartAsync());
        StopCommand = new RelayCommand(() => store.StopAsync());
        RemoveModelsCommand = new RelayCommand(() => {
            // Checked again at run time because the button may still be showing after a copy
            // started or the copies went. It raises either way, so the button's state catches up.
            if (ShowsRemoveModels) store.RemoveModelsAsync();
            RaiseAll();
        });
    }

    /// <summary>Raised when the server has answered: <see cref="SpeechServerStore.Ready"/>'s,
    /// turned over to the UI thread.</summary>
    public event Action? Answering;

    /// <summary>
    /// Clears the address other pages read for the server, when the server that answers there changes.
    /// Assigned by the view; <c>null</c> where there isn't one.
    /// </summary>
    public Action? ClearAddress { get; set; }

    /// <summary>
    /// The Cortex speech server's download; <c>null</c> where this build can't offer it.
    ///
    /// It feeds <see cref="StatusLine"/> and the action button rather than putting its own readout on the
    /// section: while it's showing, it owns that one line and that button.
    /// </summary>
    public SpeechServerDownloadViewModel? Download { get; }
    public bool HasDownload => Download is not null;
    private bool Downloading => Download?.Shows == true;

    public bool IsCortexs => store.Source == LocalServerSource.Cortexs;
    public bool IsYours => store.Source == LocalServerSource.Yours;
    public string Name => "Speech server";

    /// <summary>
    /// True while something's in progress: the download's while it's showing, the store's otherwise.
    /// </summary>
    public bool IsBusy => Downloading
        ? Download!.ShowsRing || Download.ShowsProgress
        : store.IsBusy;

    /// <summary>Only outside <see cref="IsBusy"/>.</summary>
    public bool ShowsStatusGlyph => !IsBusy;
    public string StatusLine => Status().Line;
    public Tone StatusTone => Status().Tone;

    public string StatusGlyph => OfflinePartText.Glyph(StatusTone);
    public string ActionLabel => Action() switch {
        SpeechServerAction.Download => Download!.ActionLabel,
        SpeechServerAction.AddFiles => "Add license and models",
        SpeechServerAction.SetUp => "Set up",
        SpeechServerAction.Start => "Start",
        SpeechServerAction.TryAgain => "Try again",
        SpeechServerAction.UseYours => "Use that server instead",
        SpeechServerAction.UseCortex => "Use the assistant's speech server instead",
        SpeechServerAction.GetAmdSoftware => store.Hardware == SpeechServerHardware.NoSoftware
            ? "Get Ryzen AI"
            : "Get the driver",
        _ => "",
    };
    public bool HasAction => Action() != SpeechServerAction.None;

    /// <summary>Does whatever the current action is; for <see cref="SpeechServerAction.Download"/>, runs the
    /// download's own button. <see cref="ActionPicksFiles"/> says when the view should open the pickers instead.</summary>
    public ICommand ActionCommand { get; }

    public bool ActionPicksFiles => Action() == SpeechServerAction.AddFiles;
    public string? DetailLine => DetailStatus();

    public bool CanRestart => IsCortexs && store.IsSetUp && !store.IsBusy;
    public bool CanStop => IsCortexs && store.IsSetUp && !store.IsBusy && Step == SpeechServerStep.ServerUp;
    public ICommand RestartCommand { get; }
    public ICommand StopCommand { get; }

    public bool ShowsFiles => store.Server is not null;

    public string ReplaceLabel => "Replace…";

    // Not while a copy or a start is underway.
    public bool CanReplace => !store.IsBusy;

    public string LicenseLabel => "License file";
    public string LicenseValue => store.License is not { } picked
        ? "None chosen"
        : store.LicenseCopied
            ? SpeechServerText.LicenseValue(SpeechServerText.CopiedTo(Path.GetDirectoryName(store.LicensePath)), store.LicenseExpiry, store.LicenseExpired)
            : SpeechServerText.LicenseValue(Path.GetFileName(picked), store.LicenseExpiry, store.LicenseExpired);

    public string ModelsLabel => "Models folder";
    public string ModelsValue => store.Models is not { } picked
        ? "None chosen"
        : store.ModelsCopied
            ? SpeechServerText.CopiedModels(store.ModelsPath, store.CopiedModelsBytes)
            : picked;

    /// <summary>
    /// Shows <see cref="RemoveModelsCommand"/> only while the folder actually holds the copies and nothing's
    /// underway; this is how copied models get off the disk.
    /// </summary>
    public bool ShowsRemoveModels => !store.IsBusy && store.ModelsCopied;
    public string RemoveModelsLabel => SpeechServerText.RemoveModels(store.CopiedModelsBytes);
    public ICommand RemoveModelsCommand { get; }

    private bool NeedsAmdSoftware => store.Hardware is SpeechServerHardware.NoSoftware or SpeechServerHardware.VaiqResidentFailed or SpeechServerHardware.NoDriver;
    private bool CantRun => store.Hardware is SpeechServerHardware.TooOld or SpeechServerHardware.NoPowerProfile;
    /// <summary>
    /// With no progress report, ServerUp is inferred only when the server is set up, Cortex's is
    /// running and the health answer is true. Otherwise the step is null and falls through to the
    /// default arms below.
    /// </summary>
    private SpeechServerStep? Step => store.Progress?.Step ?? (store.IsSetUp && store.CortexRunning && store.Answers == true ? SpeechServerStep.ServerUp : null);
    private bool CopyEndedShort => Step is SpeechServerStep.UserStopped or SpeechServerStep.DestinationFull or SpeechServerStep.CopyFailed;
    private bool NeedsFiles(IReadOnlyList<SpeechServerProblem> problems)
        => problems.Contains(SpeechServerProblem.NoLicense)
        || problems.Contains(SpeechServerProblem.NotAModels)
        || store.LicenseExpired;

    /// <summary>
    /// The order sets priority. The download comes first, then the other server, then every reason
    /// nothing can be done, then the AMD software, missing files, a short copy, setup, a manual
    /// stop, and last the server's step.
    /// </summary>
    private SpeechServerAction Action() {
        if (Downloading) return Download!.HasAction ? SpeechServerAction.Download : SpeechServerAction.None;
        if (IsYours) return store.Answers == false && store.CanUseCortex ? SpeechServerAction.UseCortex : SpeechServerAction.None;
        if (!IsCortexs || store.IsBusy || CantRun || store.Server is null) return SpeechServerAction.None;
        if (NeedsAmdSoftware) return openUri is not null ? SpeechServerAction.GetAmdSoftware : SpeechServerAction.None;

        var problems = store.Problems;
        if (NeedsFiles(problems)) return SpeechServerAction.AddFiles;
        if (CopyEndedShort) return SpeechServerAction.TryAgain;
        // Setup is offered only when there are no problems at all. A problem other than the
        // license or models leaves no action.
        if (!store.IsSetUp || store.HasPicks) return problems.Count == 0 ? SpeechServerAction.SetUp : SpeechServerAction.None;

        // A manual stop offers Start whether or not anything wants the server, so it never
        // restarts on its own.
        if (store.StoppedByYouAt is not null) return SpeechServerAction.Start;

        return Step switch {
            SpeechServerStep.ServerUp => SpeechServerAction.None,
            SpeechServerStep.PortInUse => SpeechServerAction.UseYours,
            SpeechServerStep.ServerCrashed or SpeechServerStep.HealthCheckFailed => wanted() ? SpeechServerAction.TryAgain : SpeechServerAction.None,
            _ => wanted() ? SpeechServerAction.Start : SpeechServerAction.None,
        };
    }

    /// <summary>The status line, and which voice it gets: <see cref="Tone.Secondary"/> for what's asking for no
    /// help, <see cref="Tone.Warning"/> for what needs acting on.</summary>
    private (string Line, Tone Tone) Status() {
        if (Downloading) return (Download!.Line, Download.Tone);

        // A source that is neither Cortex's nor yours has no answer yet.
        return store.Source switch {
            LocalServerSource.Cortexs => CortexStatus(),
            LocalServerSource.Yours => store.Answers == false
                ? (SpeechServerText.YoursNotAnswering(store.ListeningAddress), Tone.Warning)
                : (SpeechServerText.Yours(store.ListeningAddress), Tone.Success),
            _ => ("Checking…", Tone.Secondary),
        };
    }

    private (string Line, Tone Tone) CortexStatus() {
        // All zeros before the first progress report, so the copy texts always get a value.
        var copy = store.Progress?.Copy ?? new(0, 0, 0, 0);
        if (store.IsBusy) {
            // The wiring is rewritten with the server stopped, so that step reads as stopping.
            return store.Progress?.Step switch {
                SpeechServerStep.WritingWiring => ("Stopping…", Tone.Secondary),
                SpeechServerStep.RemovingModels => ("Removing the copied models…", Tone.Secondary),
                SpeechServerStep.CopyingFiles => (SpeechServerText.CopyingModels(copy), Tone.Secondary),
                SpeechServerStep.VerifyingCopy => (SpeechServerText.PreparingModels(copy), Tone.Secondary),
                _ => (OfflinePartText.Starting(store.BusySince, store.Now), Tone.Secondary),
            };
        }

        // The checks run in the order the server hits them, so this reports its first blocker.
        if (store.Server is null)
            return ("Not in this build: it doesn't include the speech server", Tone.Secondary);
        switch (store.Hardware) {
            case SpeechServerHardware.NoPowerProfile:
            case SpeechServerHardware.TooOld:
                return ("Not on this PC: it needs a newer AMD NPU, so listening uses the model on this PC", Tone.Secondary);
            case SpeechServerHardware.NoDriver:
                return ("Needs AMD's NPU driver", Tone.Warning);
            case SpeechServerHardware.VaiqResidentFailed:
                return ("Couldn't start: this PC's NPU isn't working. Reinstall AMD's NPU driver", Tone.Warning);
            case SpeechServerHardware.NoSoftware:
                return ("Needs AMD's Ryzen AI Software", Tone.Warning);
        }

        // An expired license with no known expiry falls through to NeedsFiles, which also checks
        // LicenseExpired, and reads "Needs your license and models".
        if (store.LicenseExpired && store.LicenseExpiry is { } expiry)
            return (SpeechServerText.LicenseExpired(expiry), Tone.Warning);

        var problems = store.Problems;
        // The specific models message applies only when a folder was picked and the license is
        // present. Otherwise the joint message below covers both.
        if (problems.Contains(SpeechServerProblem.NotAModels) && store.Models is not null
            && !problems.Contains(SpeechServerProblem.NoLicense))
            return ("Needs your models: that folder has no model files from Deepgram", Tone.Warning);
        if (NeedsFiles(problems)) return ("Needs your license and models", Tone.Warning);

        // Arm order matters. A short copy beats "Ready to set up", and a manual stop beats every
        // server step. HealthCheckFailed has no arm of its own, so it reads "Not running", or
        // "Starts when you work offline" while nothing wants the server.
        return Step switch {
            SpeechServerStep.UserStopped => (SpeechServerText.CopyStopped(copy), Tone.Warning),
            SpeechServerStep.DestinationFull => (SpeechServerText.NoSpace(Drive(store.Home), copy), Tone.Warning),
            SpeechServerStep.CopyFailed => (SpeechServerText.CopyFailed(store.Progress?.Line), Tone.Warning),
            _ when !store.IsSetUp || store.HasPicks => ("Ready to set up", Tone.Secondary),
            _ when store.StoppedByYouAt is not null => ("Stopped", Tone.Secondary),
            SpeechServerStep.ServerUp => ("Ready", Tone.Success),
            SpeechServerStep.PortInUse => ("Couldn't start: another program is using its port", Tone.Warning),
            SpeechServerStep.ServerCrashed => (OfflinePartText.CouldNotStart(store.LastSaid), Tone.Warning),
            _ when !wanted() => ("Starts when you work offline", Tone.Secondary),
            _ => ("Not running", Tone.Warning),
        };
    }

    /// <summary>
    /// The line below the headline: when it was stopped by hand, since when and why it runs, why it failed,
    /// or where its port is taken; the headline itself otherwise.
    /// </summary>
    private string? DetailStatus() {
        // When there is no state of Cortex's own to detail, the detail repeats the headline.
        if (!IsCortexs || !store.IsSetUp || store.IsBusy || Downloading) return StatusLine;
        if (store.StoppedByYouAt is { } stopped)
            return SpeechServerText.StoppedByYou(RelativeTime.Ago(stopped, store.Now));
        return Step switch {
            SpeechServerStep.ServerUp => SpeechServerText.Running(store.Address, Since(store.LastStart)),
            SpeechServerStep.ServerCrashed => SpeechServerText.Failed(store.LastSaid),
            SpeechServerStep.PortInUse => SpeechServerText.PortTakenAt(store.Address),
            _ => StatusLine,
        };
    }

    /// <summary>
    /// For example, a home of C:\Users\x gives "C:". A path with no root gives the home path
    /// itself.
    /// </summary>
    private static string Drive(string home) => Path.GetPathRoot(home)?.TrimEnd('\\', '/') is { Length: > 0 } root ? root : home;

    /// <summary>
    /// Null before the first start, and the running line then has no "since".
    /// </summary>
    private string? Since(SpeechServerStart? start)
        => start is null ? null : $"{SpeechServerText.Why(start.Why)}, {RelativeTime.Ago(start.At, store.Now)}";

    private void Act() {
        // The action is worked out again at click time, so a click acts on the current state, not
        // on the label that was showing.
        switch (Action()) {
            // Download is Download's button, not this one's — None when it has no action of its own.
            case SpeechServerAction.Download: Download!.ActionCommand.Execute(null); break;

            case SpeechServerAction.SetUp: store.SetUpAsync(); break;
            case SpeechServerAction.Start: store.EnsureRunningAsync(SpeechServerTrigger.UserAction); break;
            case SpeechServerAction.TryAgain:
                // A copy that ended short, or a setup not yet done, runs the setup again; otherwise the server restarts.
                if (CopyEndedShort || !store.IsSetUp || store.HasPicks) store.SetUpAsync();
                else store.RestartAsync();
                break;
            case SpeechServerAction.UseCortex:
                // The address other pages read was the other server's; clear it so it's read again.
                if (store.ListeningAddress != store.Address) ClearAddress?.Invoke();
                store.UseCortex();
                // Refreshed so the status reflects Cortex's server, not the other one.
                store.RefreshAsync();
                break;
            case SpeechServerAction.UseYours: store.UseYours(); break;

            // Null where there's no browser to open; the action isn't offered then.
            case SpeechServerAction.GetAmdSoftware: openUri?.Invoke("https://ryzenai.docs.amd.com/en/latest/inst.html"); break;
        }
        // Any action can change the label, the busy state and the status, so everything is
        // re-read.
        RaiseAll();
    }

    /// <summary>A file picked for the slot it's for.</summary>
    public void Picked(SpeechServerPick what, string path) {
        // Any pick other than the license goes to the models slot.
        if (what == SpeechServerPick.License) store.License = path;
        else store.Models = path;
        RaiseAll();
    }

    /// <summary>Every slot filled at once: the dialog, not a pick. Starts the setup when what's missing was all there was.</summary>
    public void PickedAll() {
        // This holds only when no problem remains. With one still outstanding, the pick is stored
        // and nothing starts.
        if (Action() == SpeechServerAction.SetUp) store.SetUpAsync();
        RaiseAll();
    }

    /// <summary>
    /// A pick that replaces one already made; starts the setup when nothing else is missing.
    /// </summary>
    public void Replaced(SpeechServerPick what, string path) {
        // The pick is stored first so that PickedAll sees it when it decides whether to set up.
        Picked(what, path);
        PickedAll();
    }

    /// <summary>
    /// Watches the store and the download, starts the download's own watch, and asks where things stand.
    /// </summary>
    public Task Start() {
        // Start runs once. Subscribing twice would raise every change twice.
        if (started) return Task.CompletedTask;
        started = true;
        store.Changed += changed;
        store.Ready += ready;
        if (Download is not null) {
            Download.PropertyChanged += downloadChanged;
            Download.Start();
        }
        RaiseAll();
        // Recheck raises again before asking. The store's answer arrives later, through Changed.
        return Recheck();
    }

    /// <summary>
    /// Asks where things stand. Raises first, since the store's answer arrives later.
    /// </summary>
    public Task Recheck() {
        RaiseAll();
        return store.RefreshAsync();
    }

    /// <summary>
    /// Re-reads what the store last said while it's busy, so the progress lines keep counting.
    /// </summary>
    public void Tick() { if (store.IsBusy) changed(); }

    /// <summary>Re-reads what the store last said, pushed from Settings' refresh button.</summary>
    public void Refresh() => changed();

    public void Dispose() {
        // Only a started view model holds subscriptions. The download is disposed here too, but
        // only if Start ran. Clearing started lets Start subscribe again.
        if (!started) return;
        started = false;
        store.Changed -= changed;
        store.Ready -= ready;
        if (Download is not null) {
            Download.PropertyChanged -= downloadChanged;
            Download.Dispose();
        }
    }
}
