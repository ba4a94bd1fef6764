namespace Cortex.App.Island;

/// <summary>
/// While monitors are still arriving after a fast display switch (cable plug, wake and DPMS
/// toggles), WS_EX_NOACTIVATE and focus tracking must hold so pointer waking on another screen
/// cannot yank activation away from the desk.
/// A quiet <see cref="Quiet"/> after the last room change lifts that hold, after which work
/// fronting is allowed again. A change arriving while settling restarts the window.
/// </summary>
public record struct ScreenChangeSettle
{
    /// <summary>Room changes landing closer than this restart settling rather than ending it.</summary>
    public const double Quiet = 2.5;

    /// <summary>The moment of the last applied room change, or null through the first hosting.</summary>
    public double? LastChange
    {
        // Readonly so IsSettling, itself readonly, reads it without a copy. While null nothing
        // settles; the bound is strict, so a change at 10.0 still settles at 12.4 but not at 12.5.
        readonly get;
        // Only Changed sets it, overwriting the moment so the window restarts.
        private set;
    }

    /// <summary>Records a room change, restarting settling and its window.</summary>
    public void Changed(double now) => LastChange = now;

    /// <summary>True while changes are still landing near enough to each other to count as settling.</summary>
    public readonly bool IsSettling(double now) => LastChange is double changed && now - changed < Quiet;
}
