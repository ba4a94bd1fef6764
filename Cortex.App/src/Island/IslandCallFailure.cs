namespace Cortex.App.Island;

/// <summary>Notices a condition arriving: true once when it turns on, then not again until it has gone off
/// or is forgotten.</summary>
public sealed class IslandCallFailure
{
    bool on;

    /// <summary>True when <paramref name="now"/> holds and did not last time.</summary>
    public bool Arrived(bool now)
    {
        var arrived = now && !on;
        on = now;
        return arrived;
    }

    /// <summary>Starts over, so a condition still holding counts as arriving again.</summary>
    public void Forget() => on = false;
}
