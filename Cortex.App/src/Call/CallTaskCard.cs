using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Runner;
using Cortex.Wire.Desktop;

namespace Cortex.App.Call;

/// <summary>
/// A desktop task's card in the call: seen when the call is on screen (<paramref name="shown"/>) and
/// the call shows the task in that phase, which is read on the UI thread through <paramref name="runOnUi"/>.
/// </summary>
public sealed class CallTaskCard(CallViewModel call, Func<bool> shown, Func<Func<bool>, Task<bool>> runOnUi,
    Action<string>? log) : ICallTaskCard
{
    public async Task<bool> ShowsAsync(string callId, DesktopTaskPhase phase)
    {
        try
        {
            return await runOnUi(() => shown() && call.ShowsTaskPhase(callId, phase)).ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // The UI thread refused the read (the window is gone): no card can be seen.
            log?.Invoke("[task] call card unread: the window is gone");
            return false;
        }
    }
}
