using System.Globalization;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Details;

/// <summary>
/// A detail screen over one record a store holds (a job, a past call, a briefing, an approval): its
/// title, summary and lines. The record is looked up in the store when the screen starts, and the
/// store is asked again once when it does not hold it yet.
/// </summary>
public abstract class RecordDetailViewModel : DetailsViewModel
{
    private bool isLoading;
    private string? problem;

    protected RecordDetailViewModel(string id, Action<Action>? post) : base(post)
    {
        Id = id;
        RetryCommand = new RelayCommand(() => Forget(LoadAsync()));
    }

    /// <summary>The record's id, as the target named it.</summary>
    public string Id { get; }

    public abstract string Title { get; }

    /// <summary>When and in what state, in one line; empty while there is no record.</summary>
    public abstract string Subtitle { get; }

    public abstract string? Summary { get; }

    /// <summary>The record's parts, one line each: a job's steps, a call's turns, a briefing's items.</summary>
    public abstract IReadOnlyList<string> Lines { get; }

    public bool IsLoading { get => isLoading; private set => Set(ref isLoading, value); }

    /// <summary>Why nothing is shown: the load failed, or the store does not hold the record.</summary>
    public string? Problem { get => problem; private set => Set(ref problem, value); }

    public RelayCommand RetryCommand { get; }

    /// <summary>Looks the record up in the store; true when it is there.</summary>
    protected abstract bool Find();

    /// <summary>Asks the store's server for its records again.</summary>
    protected abstract Task FetchAsync();

    /// <summary>A time as the screen says it, in this PC's zone.</summary>
    protected static string When(DateTimeOffset at) =>
        at.ToLocalTime().ToString("ddd, MMM d, h:mm tt", CultureInfo.InvariantCulture);

    public override void Start()
    {
        if (Find()) RaiseAll();
        else Forget(LoadAsync());
    }

    private async Task LoadAsync()
    {
        IsLoading = true;
        Problem = null;
        string? failed = null;
        try
        {
            await FetchAsync().ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            failed = DetailsText.LoadFailed;
        }
        catch (OperationCanceledException)
        {
            Post(() => IsLoading = false);
            throw;
        }
        Post(() =>
        {
            IsLoading = false;
            Problem = Find() ? null : failed ?? DetailsText.Gone;
            RaiseAll();
        });
    }
}
