namespace Cortex.App.Shared;

/// <summary>
/// Raises an event one handler at a time, so a handler that throws is logged under the
/// notification's name and the handlers after it still run.
/// </summary>
public static class CrashGuard
{
    /// <summary>Calls <paramref name="invoke"/> with each of the event's handlers; nothing when it has none.</summary>
    public static void Notify<T>(string what, T? handlers, Action<T> invoke, Action<string>? log) where T : Delegate
    {
        if (handlers is null) return;
        foreach (var handler in handlers.GetInvocationList())
        {
            try
            {
                invoke((T)handler);
            }
            catch (Exception error)
            {
                log?.Invoke($"[{what}] a handler failed: {error.GetType().Name}: {error.Message}");
            }
        }
    }
}
