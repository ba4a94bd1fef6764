using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.App.Settings;

/// <summary>
/// The Vision support row a settings page shows: the camera model's download, its
/// progress, and removing it again.
/// </summary>
public sealed class VisionSupportViewModel : ObservableObject, IDisposable
{
    private readonly IPhotoBoothDownloads downloads;
    private readonly Func<bool> online;
    private readonly Func<Task<bool>> get;
    private readonly Func<bool> inUse;
    private readonly Action<Action> marshal;
    private readonly Action<PhotoBoothDownloadState> changed;
    private bool started;
    private bool getting;
    private bool cancelled;
    private bool fellShort;
    private readonly Func<Task<string?>>? unfit;
    private bool fitRead;
    private string? unfitWhy;

    public VisionSupportViewModel(IPhotoBoothDownloads downloads, Func<bool> online, Func<Task<bool>> get, Func<bool>? inUse = null, Action<Action>? marshal = null, Func<Task<string?>>? unfit = null)
    {
        this.unfit = unfit;
        this.downloads = downloads;
        this.online = online;
        this.get = get;
        this.inUse = inUse ?? (() => false);
        this.marshal = marshal ?? (action => action());
        // Kept in a field so Dispose can unsubscribe the same delegate. Raises go through marshal,
        // which runs them inline by default.
        changed = _ => this.marshal(RaiseAll);
        ActionCommand = new RelayCommand(Act);
        ConfirmRemoveCommand = new RelayCommand(() =>
        {
            ConfirmingRemove = false;
            downloads.Remove();
            RaiseAll();
        });
        CancelRemoveCommand = new RelayCommand(() => ConfirmingRemove = false);
    }

    /// <summary>
    /// A get that ended with nothing on disk and nobody cancelling reads as a failure to
    /// reach the download rather than as missing.
    /// </summary>
    private PhotoBoothDownloadState State =>
        fellShort && downloads.State.Phase == PhotoBoothDownloadPhase.Missing
            ? downloads.State with { Phase = PhotoBoothDownloadPhase.Failed, Problem = PhotoBoothDownloadProblem.Unreachable }
            : downloads.State;

    public string Name => "Vision support";
    public string About => "Lets the assistant see through your camera, on this PC";

    /// <summary>
    /// Hidden until the fit check has answered; on a PC the model can't run on, shown
    /// only while models are on disk.
    /// </summary>
    public bool Shows => unfit == null || (fitRead && (unfitWhy == null || HasModels));

    private bool HasModels => downloads.State.Done > 0;

    public string StatusLine
    {
        get
        {
            // The reason the model doesn't fit this PC outranks every other status.
            if (unfitWhy is { } why) return why;
            // Covers the gap between asking for the download and the download reporting that it
            // runs.
            return getting && !State.Runs ? "Starting the download…" : VisionSupportText.Line(State, online());
        }
    }
    public Tone StatusTone => State.Phase switch
    {
        PhotoBoothDownloadPhase.Ready => Tone.Success,
        PhotoBoothDownloadPhase.Failed => Tone.Warning,
        _ => Tone.Secondary,
    };
    public string StatusGlyph => OfflinePartText.Glyph(StatusTone);
    public bool IsBusy => State.Runs || getting;
    public bool ShowsStatusGlyph => !IsBusy;
    /// <summary>
    /// No fraction yet reads as 0.
    /// </summary>
    public double Percent => State.Fraction.GetValueOrDefault() * 100;
    /// <summary>The bar shows while the download runs.</summary>
    public bool ShowsProgress => State.Runs;

    public string ActionLabel => Next() switch
    {
        RowAction.Get => "Get it now",
        RowAction.Cancel => "Cancel",
        RowAction.Retry => "Retry",
        RowAction.Remove => "Remove",
        _ => "",
    };

    public bool HasAction => Next() != RowAction.None;
    public ICommand ActionCommand { get; }

    /// <summary>True while the row asks before the download is removed.</summary>
    public bool ConfirmingRemove
    {
        get => confirmingRemove;
        private set
        {
            // Next reads ConfirmingRemove, so a change also refreshes the action.
            if (Set(ref confirmingRemove, value)) RaiseAll();
        }
    }
    private bool confirmingRemove;

    public string RemoveAsk => VisionSupportText.RemoveAsk(State.Total);
    public string RemoveLabel => "Remove";
    public string CancelLabel => "Cancel";
    public ICommand ConfirmRemoveCommand { get; }
    public ICommand CancelRemoveCommand { get; }

    /// <summary>
    /// Subscribes once, reads what is on disk, and asks whether the model fits this PC,
    /// which answers in its own time.
    /// </summary>
    public void Start()
    {
        // Guards against subscribing twice. Dispose clears it, so a later Start subscribes again.
        if (started) return;
        started = true;
        downloads.Changed += changed;
        downloads.Refresh();
        RaiseAll();
        _ = ReadFitAsync();
    }

    /// <summary>Reads the disk and the fit again.</summary>
    public void Refresh()
    {
        downloads.Refresh();
        marshal(RaiseAll);
        _ = ReadFitAsync();
    }

    private async Task ReadFitAsync()
    {
        if (unfit == null) return;
        try
        {
            // ConfigureAwait(false) lets what follows run off the caller's thread, so the raise
            // below goes through marshal.
            unfitWhy = await unfit().ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            // Unread is not unfit: a check that fails must not take this row away.
            unfitWhy = null;
        }
        // Set even when the check threw, so a failing check still lets the row show.
        fitRead = true;
        marshal(RaiseAll);
    }

    public void Dispose()
    {
        // Dispose before Start, or twice, does nothing.
        if (!started) return;
        started = false;
        downloads.Changed -= changed;
    }

    private RowAction Next()
    {
        // On a PC the model doesn't fit, the only action is removing models already on disk, and
        // only when nothing else is under way.
        if (unfitWhy != null) return !HasModels || inUse() || ConfirmingRemove || State.Runs ? RowAction.None : RowAction.Remove;
        // Once a get has been asked for, no action is offered until the download runs, so a second
        // get can't start.
        if (getting && !State.Runs) return RowAction.None;
        return State.Phase switch
        {
            PhotoBoothDownloadPhase.Missing => online() ? RowAction.Get : RowAction.None,
            PhotoBoothDownloadPhase.Waiting or PhotoBoothDownloadPhase.Working => RowAction.Cancel,
            PhotoBoothDownloadPhase.Failed => RowAction.Retry,
            PhotoBoothDownloadPhase.Ready => !inUse() && !ConfirmingRemove ? RowAction.Remove : RowAction.None,
            _ => RowAction.None,
        };
    }

    private void Act()
    {
        // Any action clears an earlier failure to reach the download.
        fellShort = false;
        switch (Next())
        {
            case RowAction.Get or RowAction.Retry: _ = GetAsync(); break;
            case RowAction.Cancel:
                // Set before Cancel, so the get ending afterwards doesn't read as falling short.
                cancelled = true;
                downloads.Cancel();
                break;
            case RowAction.Remove: ConfirmingRemove = true; break;
        }
        RaiseAll();
    }

    private async Task GetAsync()
    {
        getting = true;
        // Reset per attempt, so a cancel from an earlier get doesn't hide this one's failure.
        cancelled = false;
        fellShort = false;
        var got = false;
        try
        {
            // A throwing get counts the same as one that returned false.
            got = await get().ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
        }
        finally
        {
            getting = false;
            // Ended with nothing got, nothing on disk and nobody cancelling.
            fellShort = !got && !cancelled && downloads.State.Phase == PhotoBoothDownloadPhase.Missing;
            marshal(RaiseAll);
        }
    }

    private enum RowAction { None, Get, Cancel, Retry, Remove }
}
