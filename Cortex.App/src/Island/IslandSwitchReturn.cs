namespace Cortex.App.Island;

/// <summary>
/// The call card's Voice/Model switcher, opened inside the card: whether the card was the full call
/// screen when it opened, so that finishing the switch grows it back.
/// </summary>
public sealed class IslandSwitchReturn
{
    bool _open;
    bool _wasFull;

    /// <summary>The mode picked in the switcher, if any.</summary>
    public Cortex.App.Modes.CortexMode? PickedMode { get; private set; }

    /// <summary>The switcher opened, the card <paramref name="wasFull"/> or not.</summary>
    public void Opened(bool wasFull)
    {
        _open = true;
        _wasFull = wasFull;
        PickedMode = null;
    }

    /// <summary>A mode was picked in the switcher.</summary>
    public void Picked(Cortex.App.Modes.CortexMode mode) => PickedMode = mode;

    /// <summary>The switch is done: true when the card grows back to the full call screen, which it does
    /// only when it was full before and the assistant has not spoken since.</summary>
    public bool Finished(bool agentSpoke)
    {
        bool growBack = _open && _wasFull && !agentSpoke;
        Forget();
        return growBack;
    }

    /// <summary>The card folded: nothing is grown back.</summary>
    public void Folded() => Forget();

    /// <summary>The call ended: nothing is grown back.</summary>
    public void CallEnded(bool agentSpoke) => Forget();

    void Forget()
    {
        _open = false;
        _wasFull = false;
    }
}
