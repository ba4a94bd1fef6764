namespace Cortex.App.Pages.Recent;

/// <summary>
/// Ways to get back onto the UI thread, captured from the synchronization context of the thread
/// that asks (so ask on the UI thread). With no context there is no UI thread to return to.
/// </summary>
public static class UiThread
{
    /// <summary>Runs work on the captured context: inline when already there or when there is no context, posted otherwise.</summary>
    public static Action<Action> Capture()
    {
        var context = SynchronizationContext.Current;
        return action =>
        {
            if (context is null || context == SynchronizationContext.Current) action();
            else context.Post(_ => action(), null);
        };
    }

    /// <summary>Runs work later, never inline: posted to the captured context, or to the thread pool when there is none.</summary>
    public static Action<Action> Defer()
    {
        var context = SynchronizationContext.Current;
        return action =>
        {
            if (context is null) ThreadPool.QueueUserWorkItem(_ => action());
            else context.Post(_ => action(), null);
        };
    }
}
