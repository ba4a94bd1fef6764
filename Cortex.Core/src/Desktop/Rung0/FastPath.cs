using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Safety;

namespace Cortex.Core.Desktop.Rung0;

/// <summary>
/// Takes one desktop step without a model: checks the guard, brings the target forward, takes the
/// step through the platform, notes it in the undo log, then polls until a glance sees it landed.
/// </summary>
public static class FastPath
{
    /// <summary>How long to wait between two looks at the screen.</summary>
    public static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(100);

    /// <summary>How many looks a step is given to land.</summary>
    public const int MaxPolls = 20;

    public static async Task<FastPathResult> Run(
        FastIntent intent,
        IFastPathSystem paths,
        Func<bool> isStopped,
        Func<CancellationToken, Task<bool>> raise,
        Func<CancellationToken, Task> poll,
        CancellationToken ct,
        IFastPathGuard? guard,
        IAtomicHands? hands,
        UndoLog.UndoLog? undoLog,
        IFastPathGlance glance)
    {
        if (intent is HandOff)
            return new FastPathResult.Miss("needs_agent");
        if (isStopped())
            return new FastPathResult.Miss("stopped");

        var before = await paths.FrontAsync(ct).ConfigureAwait(false);
        if (guard is not null && !guard.Allows(intent, before))
            return new FastPathResult.Miss("guarded");
        if (!await raise(ct).ConfigureAwait(false))
            return new FastPathResult.Miss("not_forward");
        if (!await paths.TakeAsync(intent, ct).ConfigureAwait(false))
            return new FastPathResult.Miss("unsupported");
        undoLog?.Record(intent, before);

        for (var look = 0; look < MaxPolls; look++)
        {
            if (isStopped())
                return new FastPathResult.Miss("stopped");
            if (await glance.LandedAsync(intent, before, paths, hands, ct).ConfigureAwait(false))
                return new FastPathResult.Done(Spoken(intent, before));
            await poll(ct).ConfigureAwait(false);
        }
        return new FastPathResult.Miss("not_landed");
    }

    /// <summary>What the assistant says once a step landed.</summary>
    public static string Spoken(FastIntent intent, FrontApp? before) => intent switch
    {
        CopyText => "Copied.",
        ControlWindow => before is null ? "Closed the window." : $"Closed {before.Title}.",
        OpenApp open => $"Opened {open.App}.",
        _ => "Done.",
    };
}
