using Cortex.Windows.Native;

namespace Cortex.Windows.Hands;

/// <summary>
/// Raises <see cref="Changed"/> with the new front window each time Windows brings another window
/// forward, skipping apps the filter ignores (by process name). Start it on a thread that pumps
/// messages (a UI thread): Windows delivers the events there.
/// </summary>
public sealed class ForegroundEvents(Func<string, bool> ignore) : IDisposable
{
    // Kept in a field so the collector never frees the callback Windows holds.
    private HandsNative.WinEventProc? callback;
    private nint hook;

    /// <summary>The window now in front.</summary>
    public event Action<nint>? Changed;

    public void Start()
    {
        if (hook != 0)
            return;
        callback = OnEvent;
        hook = HandsNative.SetWinEventHook(HandsNative.EventSystemForeground, HandsNative.EventSystemForeground, 0,
            callback, 0, 0, HandsNative.WinEventOutOfContext | HandsNative.WinEventSkipOwnProcess);
        if (hook == 0)
            throw new InvalidOperationException("Windows refused the foreground hook");
    }

    public void Dispose()
    {
        if (hook != 0)
            HandsNative.UnhookWinEvent(hook);
        hook = 0;
        callback = null;
    }

    private void OnEvent(nint hook, uint eventType, nint window, int objectId, int childId, uint thread, uint time)
    {
        if (window == 0 || ignore(User32.AppOf(window)))
            return;
        Changed?.Invoke(window);
    }
}
