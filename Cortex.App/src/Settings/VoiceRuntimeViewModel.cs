/*
 * Backs the voice runtime card by reading a VoiceRuntimeStore and turning its source, problem,
 * progress, last health check and stop time into a status line with a tone, a detail line, one
 * main action, and restart and stop. Nothing is cached: every property recomputes from the store,
 * so raising change for all properties is the whole refresh. Start subscribes to the store's
 * Changed event once and rechecks; Dispose unsubscribes; Tick re-notifies while the store is busy.
 * Choosing a folder is left to the page, which returns the result through Picked.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Voice;

namespace Cortex.App.Settings;

/// <summary>
/// "All of Cortex's parts", in Advanced: one card for the runtime that makes the
/// offline voice work at all.
///
/// It only starts the runtime that was chosen. Its folder must have come from somewhere.
/// </summary>
public sealed class VoiceRuntimeViewModel : ObservableObject, IDisposable
{
    private readonly VoiceRuntimeStore store;
    /// <summary>
    /// Every refresh from the store goes through this, so a host can move it onto its own thread;
    /// the default runs the action inline.
    /// </summary>
    private readonly Action<Action> marshal;
    /// <summary>
    /// When this returns false, a stopped runtime offers no Start or Try again and its idle status
    /// reads "Starts when you work offline".
    /// </summary>
    private readonly Func<bool> wanted;
    private readonly bool developer;
    /// <summary>
    /// A single delegate instance, so the -= in Dispose removes exactly what Start added.
    /// </summary>
    private readonly Action changed;
    /// <summary>
    /// Guards Start and Dispose so the handler is attached at most once and detached only if
    /// attached.
    /// </summary>
    private bool started;

    public VoiceRuntimeViewModel(
        VoiceRuntimeStore store,
        Action<Action>? marshal = null,
        Func<bool>? wanted = null,
        bool developer = false)
    {
        this.store = store;
        this.marshal = marshal ?? (action => action());
        this.wanted = wanted ?? (() => true);
        this.developer = developer;
        changed = () => this.marshal(RaiseAll);

        ActionCommand = new RelayCommand(Act);
        // These two commands don't call RaiseAll; the card updates when the store raises Changed.
        RestartCommand = new RelayCommand(() => store.RestartAsync());
        StopCommand = new RelayCommand(() => store.StopAsync());
    }

    public bool IsCortexs => store.Source == LocalServerSource.Cortex;
    public bool IsYours => store.Source == LocalServerSource.Yours;

    public string Name => VoiceRuntimeText.Name;

    /// <summary>
    /// Whether the card is drawn at all. Developer options always show it.
    /// </summary>
    public bool IsOffered => developer || store.IsAtHand;

    public bool IsBusy => store.IsBusy;
    public bool ShowsStatusGlyph => !IsBusy;
    public string StatusLine => Status().Line;
    public Tone StatusTone => Status().Tone;
    public string StatusGlyph => OfflinePartText.Glyph(StatusTone);

    // ------------------------------------------------------------------ action

    public string ActionLabel => Action() switch
    {
        RuntimeAction.SetUp => "Set up",
        RuntimeAction.Start => "Start",
        RuntimeAction.TryAgain => "Try again",
        RuntimeAction.UseThatOne => VoiceRuntimeText.UseThatOne,
        _ => "",
    };

    public bool HasAction => Action() != RuntimeAction.None;
    /// <summary>
    /// SetUp is the one action Act does nothing for, so the view uses this to open a folder picker
    /// instead.
    /// </summary>
    public bool ActionPicksFolder => Action() == RuntimeAction.SetUp;
    public ICommand ActionCommand { get; }

    // ------------------------------------------------------------------ folder

    public string FolderLabel => VoiceRuntimeText.Folder;
    public string FolderValue => store.Folder ?? VoiceRuntimeText.NoneFound;
    public string ChooseLabel => VoiceRuntimeText.Choose;

    // ------------------------------------------------------------------ detail

    /// <summary>
    /// The second line.
    /// </summary>
    public string DetailLine => DetailStatus();

    /// <summary>
    /// Restart needs no running process, only Cortex's own source, no folder problem and no work in
    /// progress.
    /// </summary>
    public bool CanRestart => IsCortexs && store.Problem == VoiceRuntimeProblem.None && !store.IsBusy;
    /// <summary>
    /// Stop checks CortexRunning itself, not Running, which can also be true from a Started step
    /// that something answers.
    /// </summary>
    public bool CanStop => IsCortexs && !store.IsBusy && store.CortexRunning;
    public ICommand RestartCommand { get; }
    public ICommand StopCommand { get; }

    // ------------------------------------------------------------------ read

    /// <summary>
    /// Its runtime is running, or the last step said it started and something answers.
    /// </summary>
    private bool Running => store.CortexRunning
        || store.Progress?.Step == VoiceRuntimeStep.Started
            && store.Answers == true;

    /// <summary>Something else answers where its runtime should be.</summary>
    private bool Elsewhere => store.Progress?.Step == VoiceRuntimeStep.Elsewhere
        || store.Answers == true && !store.CortexRunning;

    /// <summary>
    /// Checks run in priority order and the first match wins. Example: Cortex source, not busy, no
    /// problem, nothing answering, wanted, not stopped by you, chosen, and last step Finished gives
    /// TryAgain; the same state without a Finished step gives Start.
    /// </summary>
    private RuntimeAction Action()
    {
        if (!IsCortexs || store.IsBusy) return RuntimeAction.None;

        if (store.Problem != VoiceRuntimeProblem.None) return RuntimeAction.SetUp;

        // Elsewhere is checked before Running, so whenever something answers while CortexRunning
        // is false, the offer is to use that one.
        if (Elsewhere) return RuntimeAction.UseThatOne;

        if (Running)
        {
            return Unhealthy(store.LastCheck?.Verdict) ? RuntimeAction.TryAgain : RuntimeAction.None;
        }

        if (!wanted()) return RuntimeAction.None;
        // After a stop by the user, or before a runtime is chosen, a plain Start is offered even
        // if an earlier start finished.
        if (store.StoppedByYouAt is not null || !store.Chosen) return RuntimeAction.Start;

        // The last start finished without it running, so trying again is offered.
        return store.Progress?.Step == VoiceRuntimeStep.Finished
            ? RuntimeAction.TryAgain
            : RuntimeAction.Start;
    }

    /// <summary>
    /// Broken and Slow are left out, and so is null: Slow gets its own loading line, and no check
    /// yet counts as healthy.
    /// </summary>
    private static bool Unhealthy(LocalAgentVerdict? verdict) => verdict
        is LocalAgentVerdict.Elsewhere
            or LocalAgentVerdict.Busy
            or LocalAgentVerdict.Uncertain;

    /// <summary>
    /// For a runtime of your own, only the last verdict decides; no verdict, or any verdict not
    /// listed, shows the success line; a source that is neither reads "Checking…".
    /// </summary>
    private (string Line, Tone Tone) Status()
    {
        return store.Source switch
        {
            LocalServerSource.Cortex => CortexStatus(),

            LocalServerSource.Yours => store.LastCheck?.Verdict switch
            {
                LocalAgentVerdict.Broken =>
                    (VoiceRuntimeText.YoursNotAnswering(store.Address), Tone.Warning),

                LocalAgentVerdict.Slow =>
                    (VoiceRuntimeText.LoadingModels, Tone.Secondary),

                LocalAgentVerdict.Elsewhere or LocalAgentVerdict.Busy or LocalAgentVerdict.Uncertain =>
                    (VoiceRuntimeText.NotWorking(store.LastCheck!.Verdict), Tone.Warning),

                _ => (VoiceRuntimeText.Yours(store.Address), Tone.Success),
            },

            _ => ("Checking…", Tone.Secondary),
        };
    }

    /// <summary>
    /// Same priority as Action: busy, folder problem, running, port taken, stopped by you, failed
    /// start, then idle.
    /// </summary>
    private (string Line, Tone Tone) CortexStatus()
    {
        if (store.IsBusy)
        {
            return store.Progress?.Step == VoiceRuntimeStep.Stopping
                ? ("Stopping…", Tone.Secondary)
                : (OfflinePartText.Starting(store.BusySince, store.Now), Tone.Secondary);
        }

        if (store.Problem != VoiceRuntimeProblem.None)
            return (VoiceRuntimeText.Problem(store.Problem), Tone.Warning);

        if (Running)
        {
            var verdict = store.LastCheck?.Verdict;

            if (verdict == LocalAgentVerdict.Slow)
                return (VoiceRuntimeText.LoadingModels, Tone.Secondary);

            // Unhealthy is true only for a non-null verdict, so Value has something to read.
            return Unhealthy(verdict)
                ? (VoiceRuntimeText.NotWorking(verdict!.Value), Tone.Warning)
                : ("Ready", Tone.Success);
        }

        if (Elsewhere)
            return ("Couldn't start: another program is using its port", Tone.Warning);

        if (store.StoppedByYouAt is not null) return ("Stopped", Tone.Secondary);

        // A failed start is reported only while wanted is true; otherwise this falls through to
        // the idle lines.
        if (store.Progress?.Step == VoiceRuntimeStep.Finished && wanted())
        {
            return store.Failure switch
            {
                VoiceRuntimeFailure.SpeechServerDown => (VoiceRuntimeText.SpeechServerDown, Tone.Warning),
                VoiceRuntimeFailure.NotAnswering => (VoiceRuntimeText.NotAnswering, Tone.Warning),
                _ => (OfflinePartText.CouldNotStart(store.LastSaid), Tone.Warning),
            };
        }

        // Idle: chosen and wanted warns "Not running"; chosen but not wanted says it starts
        // offline; not chosen shows "Not running" quietly.
        return store.Chosen
            ? wanted() ? ("Not running", Tone.Warning) : ("Starts when you work offline", Tone.Secondary)
            : ("Not running", Tone.Secondary);
    }

    /// <summary>
    /// For your own runtime or while busy the detail repeats the status line; otherwise stopped,
    /// healthy running, an exited start and a taken port each get their own sentence.
    /// </summary>
    private string DetailStatus()
    {
        if (!IsCortexs || store.IsBusy) return StatusLine;

        if (store.StoppedByYouAt is { } stopped)
            return VoiceRuntimeText.StoppedByYou(Cortex.App.Pages.Recent.RelativeTime.Ago(stopped, store.Now));

        if (Running && !Unhealthy(store.LastCheck?.Verdict))
            return VoiceRuntimeText.Running(store.Address, Since(store.LastStart));

        if (store.Progress?.Step == VoiceRuntimeStep.Finished
            && store.Failure == VoiceRuntimeFailure.Exited)
        {
            return VoiceRuntimeText.Failed(store.LastSaid);
        }

        return Elsewhere ? VoiceRuntimeText.PortTakenAt(store.Address) : StatusLine;
    }

    /// <summary>
    /// Example: a start with Why Restart gives "Restarted by you, " followed by how long ago it
    /// began, measured against store.Now.
    /// </summary>
    private string? Since(VoiceRuntimeStart? start) =>
        start is null ? null : $"{VoiceRuntimeText.Why(start.Why)}, {Cortex.App.Pages.Recent.RelativeTime.Ago(start.At, store.Now)}";

    private void Act()
    {
        // Action is recomputed on press, so this follows the store's current state rather than the
        // label last drawn.
        switch (Action())
        {
            case RuntimeAction.Start:
                // Manual has no arm in VoiceRuntimeText.Why, so its detail reads "Started by you".
                store.EnsureRunningAsync(VoiceRuntimeTrigger.Manual);
                break;
            case RuntimeAction.TryAgain:
                store.RestartAsync();
                break;
            case RuntimeAction.UseThatOne:
                store.UseYours();
                break;
            // RuntimeAction.SetUp: the folder picker is opened by the page,
            // which has a window, and given the result back through Picked.
        }

        // Redraws right away, before the store reports anything.
        RaiseAll();
    }

    /// <summary>
    /// Takes the folder the page's picker returned and checks again.
    /// </summary>
    public Task Picked(string? folder)
    {
        // The card shows the new folder before the refresh finishes; the returned task completes
        // with that refresh.
        store.Pick(folder);
        RaiseAll();
        return store.RefreshAsync();
    }

    // ------------------------------------------------------------------ lifecycle

    public Task Start()
    {
        // A second Start neither subscribes again nor rechecks.
        if (started) return Task.CompletedTask;

        started = true;
        store.Changed += changed;
        RaiseAll();

        return Recheck();
    }

    /// <summary>Checks again, and says what it finds.</summary>
    public Task Recheck()
    {
        // Until Start has subscribed, what the refresh finds is not pushed to the card.
        RaiseAll();
        return store.RefreshAsync();
    }

    public void Tick()
    {
        // Only while busy, so the elapsed starting text, built from BusySince and Now, keeps
        // moving; otherwise it does nothing.
        if (store.IsBusy) changed();
    }

    public void Refresh() => changed();

    public void Dispose()
    {
        // Resetting started lets a later Start subscribe again.
        if (!started) return;
        started = false;
        store.Changed -= changed;
    }

    private enum RuntimeAction
    {
        /// <summary>
        /// None means no main button is drawn, as HasAction is false and the label is empty.
        /// </summary>
        None,
        SetUp,
        Start,
        TryAgain,
        UseThatOne,
    }
}
