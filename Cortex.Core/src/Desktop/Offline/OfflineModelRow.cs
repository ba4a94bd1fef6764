namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The offline model on this PC: which size is chosen, where it stands (missing, downloading,
/// checking, there, failed) and the one action that moves it along.
/// </summary>
public sealed class OfflineModelRow
{
    private const string ChoiceKey = "offline.model";

    private readonly IReadOnlyList<LocalModelOffer> offers;
    private readonly ILocalModelFiles files;
    private readonly IKeyValueStore choices;
    private readonly bool supported;
    private readonly object gate = new();
    private LocalModelStatus status;
    private (LocalModelStatus Status, bool Supported)? pinned;
    private CancellationTokenSource? download;

    /// <param name="offers">The sizes offered; the first is the default.</param>
    /// <param name="files">The disk and network the model's files live on.</param>
    /// <param name="choices">Where the chosen size is kept.</param>
    /// <param name="supported">Whether this PC has a way to run the model.</param>
    public OfflineModelRow(IReadOnlyList<LocalModelOffer> offers, ILocalModelFiles files, IKeyValueStore choices, bool supported = true)
    {
        this.offers = offers;
        this.files = files;
        this.choices = choices;
        this.supported = supported;
        status = OnDisk();
    }

    /// <summary>Raised with the new status whenever it changes.</summary>
    public event Action<LocalModelStatus>? Changed;

    public LocalModelStatus Status => pinned?.Status ?? status;

    /// <summary>The disk and network the model's files live on.</summary>
    public ILocalModelFiles Files => files;

    public bool IsVisible => offers.Count > 0;

    public bool IsSupported => pinned?.Supported ?? supported;

    public IReadOnlyList<LocalModelOffer> Options => offers;

    /// <summary>The saved choice when it is still offered, else the first offer.</summary>
    public LocalModelOffer Selected =>
        offers.FirstOrDefault(offer => offer.Model.Id == choices.GetString(ChoiceKey)) ?? offers[0];

    /// <summary>The size can be changed only while nothing is being downloaded or checked.</summary>
    public bool ShowsChoice => Phase is not (LocalModelPhase.Checking or LocalModelPhase.Downloading or LocalModelPhase.Verifying);

    public LocalModelPhase Phase => Status.Phase;

    /// <summary>How far the download is; null while its size is unknown.</summary>
    public double? Fraction => Status.Total > 0 ? Math.Clamp((double)Status.Done / Status.Total, 0, 1) : null;

    public OfflineModelAction Action => !IsSupported ? OfflineModelAction.None : Phase switch
    {
        LocalModelPhase.Missing => OfflineModelAction.Download,
        LocalModelPhase.Checking or LocalModelPhase.Downloading => OfflineModelAction.Cancel,
        LocalModelPhase.Canceled => OfflineModelAction.Resume,
        LocalModelPhase.Failed or LocalModelPhase.Corrupt => OfflineModelAction.Retry,
        LocalModelPhase.Present or LocalModelPhase.Installed => OfflineModelAction.Remove,
        _ => OfflineModelAction.None,
    };

    public string ActionLabel => Action switch
    {
        OfflineModelAction.Download => "Download",
        OfflineModelAction.Resume => "Resume",
        OfflineModelAction.Retry => "Retry",
        OfflineModelAction.Cancel => "Cancel",
        OfflineModelAction.Remove => "Remove",
        OfflineModelAction.RequiresRestart => "Restart",
        _ => "",
    };

    /// <summary>Does what <see cref="Action"/> offers now.</summary>
    public Task Act()
    {
        switch (Action)
        {
            case OfflineModelAction.Download or OfflineModelAction.Resume or OfflineModelAction.Retry:
                return DownloadAsync();
            case OfflineModelAction.Cancel:
                lock (gate) download?.Cancel();
                return Task.CompletedTask;
            case OfflineModelAction.Remove:
                files.Remove(Selected.Model);
                Set(OnDisk());
                return Task.CompletedTask;
            default:
                return Task.CompletedTask;
        }
    }

    /// <summary>Chooses another size; a download in progress is cancelled first.</summary>
    public Task Choose(string id)
    {
        if (offers.All(offer => offer.Model.Id != id)) return Task.CompletedTask;
        lock (gate) download?.Cancel();
        choices.SetString(ChoiceKey, id);
        Set(OnDisk());
        return Task.CompletedTask;
    }

    /// <summary>Shows a fixed status, for screenshots; null goes back to the real one.</summary>
    public void ShowFixed(LocalModelStatus? fixedStatus, bool fixedSupported = true)
    {
        pinned = fixedStatus is null ? null : (fixedStatus, fixedSupported);
        Changed?.Invoke(Status);
    }

    private async Task DownloadAsync()
    {
        var model = Selected.Model;
        var cts = new CancellationTokenSource();
        lock (gate)
        {
            if (download is not null) return;
            download = cts;
        }

        try
        {
            Set(new(LocalModelPhase.Downloading, 0, model.Bytes, null, LocalModelFailure.None));
            var progress = new InlineProgress(done => Downloaded(done, model.Bytes));
            await files.DownloadAsync(model, progress, cts.Token).ConfigureAwait(false);
            Set(new(LocalModelPhase.Verifying, model.Bytes, model.Bytes, null, LocalModelFailure.None));
            bool sound = await files.VerifyAsync(model, cts.Token).ConfigureAwait(false);
            // A damaged file goes, so that it never reads as installed.
            if (!sound) files.Remove(model);
            Set(sound
                ? new(LocalModelPhase.Installed, model.Bytes, model.Bytes, null, LocalModelFailure.None)
                : new(LocalModelPhase.Corrupt, 0, model.Bytes, "The download was damaged. Try again.", LocalModelFailure.Corrupt));
        }
        catch (OperationCanceledException)
        {
            // A download cancelled by choosing another size leaves the new size's status alone.
            if (Selected.Model == model) Set(Status with { Phase = LocalModelPhase.Canceled });
        }
        catch (Exception e)
        {
            Set(new(LocalModelPhase.Failed, Status.Done, model.Bytes, e.Message, LocalModelFailure.DownloadFailed));
        }
        finally
        {
            lock (gate) download = null;
            cts.Dispose();
        }
    }

    private LocalModelStatus OnDisk()
    {
        if (offers.Count == 0) return new(LocalModelPhase.Missing, 0, 0, null, LocalModelFailure.None);
        var model = Selected.Model;
        return files.IsPresent(model)
            ? new(LocalModelPhase.Installed, model.Bytes, model.Bytes, null, LocalModelFailure.None)
            : new(LocalModelPhase.Missing, 0, 0, null, LocalModelFailure.None);
    }

    /// <summary>Records the bytes fetched, raising Changed only when the whole percent moves.</summary>
    private void Downloaded(long done, long total)
    {
        var before = status;
        status = new(LocalModelPhase.Downloading, done, total, null, LocalModelFailure.None);
        if (total <= 0 || done * 100 / total != before.Done * 100 / total)
            Changed?.Invoke(Status);
    }

    private void Set(LocalModelStatus next)
    {
        status = next;
        Changed?.Invoke(Status);
    }
}
