using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// <summary>
/// A one-shot timer on an element's dispatcher: each Start ticks once after the interval, and the
/// element's unloading stops it, so a timer never ticks for an element that has left the tree.
/// </summary>
public static class LoadedTimer
{
    public static DispatcherQueueTimer Create(FrameworkElement element, Action tick)
    {
        var timer = element.DispatcherQueue.CreateTimer();
        timer.IsRepeating = false;
        timer.Tick += (_, _) => tick();
        element.Unloaded += (_, _) => timer.Stop();
        return timer;
    }
}
