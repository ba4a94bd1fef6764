using Cortex.Core.Desktop.Hands;

namespace Cortex.Core.Desktop.Rung0;

/// <summary>
/// A glance that reads the screen afresh at each poll: an opened app is in front, a closed window
/// is gone from the window list (or at least no longer in front). A copy leaves nothing to see, and
/// a snap is the move Windows reported taking: both count as landed at once.
/// </summary>
public sealed class PollGlance : IFastPathGlance
{
    public async Task<bool> LandedAsync(FastIntent intent, FrontApp? before, IFastPathSystem paths, IAtomicHands? hands, CancellationToken ct)
    {
        switch (intent)
        {
            case CopyText or SnapWindow:
                return true;
            case OpenApp open:
            {
                var front = await paths.FrontAsync(ct).ConfigureAwait(false);
                return front is not null
                    && (front.App.Contains(open.App, StringComparison.OrdinalIgnoreCase)
                        || front.Title.Contains(open.App, StringComparison.OrdinalIgnoreCase));
            }
            case ControlWindow:
            {
                if (before is null) return true;
                if (hands?.Windows is { } windows)
                {
                    var open = await windows.List(ct).ConfigureAwait(false);
                    return !open.Any(window => window.Title == before.Title
                        && string.Equals(window.App, before.App, StringComparison.OrdinalIgnoreCase));
                }
                return await paths.FrontAsync(ct).ConfigureAwait(false) != before;
            }
            default:
                return false;
        }
    }
}
