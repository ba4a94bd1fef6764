using Cortex.App.Pages.Recent;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Details;

/// <summary>
/// The base of a detail screen: it is started when shown and stopped when left, and the work it
/// finishes off the UI thread is posted back through <see cref="Post"/>.
/// </summary>
public abstract class DetailsViewModel : ObservableObject
{
    private readonly Action<Action> post;

    /// <param name="post">Runs work on the UI thread; null captures the current one.</param>
    protected DetailsViewModel(Action<Action>? post) => this.post = post ?? UiThread.Capture();

    /// <summary>Called when the screen is shown.</summary>
    public virtual void Start()
    {
    }

    /// <summary>Called when the screen is left.</summary>
    public virtual void Stop()
    {
    }

    /// <summary>Runs the work on the UI thread.</summary>
    protected void Post(Action action) => post(action);

    /// <summary>Lets a started task run on, observing a fault so it is never left unobserved.</summary>
    protected static void Forget(Task task) => task.ContinueWith(_ => { }, TaskContinuationOptions.OnlyOnFaulted);
}
