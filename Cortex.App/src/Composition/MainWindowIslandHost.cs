namespace Cortex.App.Composition;

// The island's host onto the window: showing it is bringing the window up;
// presenting the call is that and then sliding the window to the call view.
public sealed class MainWindowIslandHost(Action showMainWindow, Action presentCall) : IIslandHost
{
    private readonly Action showMainWindow = showMainWindow;
    private readonly Action presentCall = presentCall;

    public void Show() => showMainWindow();

    public void PresentCall()
    {
        // The window is shown first, so the call view slides on a visible window.
        showMainWindow();
        presentCall();
    }
}
