namespace Cortex.App.Island;

/// <summary>A call waiting for the pill to land before it starts: it starts once, on the landing or when
/// the wait times out, whichever comes first.</summary>
public sealed class IslandComingCall
{
    /// <summary>How long the call waits for the pill before starting anyway.</summary>
    public static readonly TimeSpan PillLandsWithin = TimeSpan.FromSeconds(1);

    Action? start;
    int serial;

    /// <summary>Whether a call is waiting.</summary>
    public bool Pending => start is not null;

    /// <summary>Whether a call staying in the pill has to wait for it: only while the pill is out.</summary>
    public static bool Waits(bool staysInPill, bool pillOut) => staysInPill && pillOut;

    /// <summary>Holds <paramref name="start"/> until the pill lands; the wait's serial, for its timeout.</summary>
    public int Begin(Action start)
    {
        this.start = start;
        return ++serial;
    }

    /// <summary>The pill landed: the waiting call starts.</summary>
    public void Landed() => Run();

    /// <summary>The wait <paramref name="serial"/> timed out: its call starts if it is still the one waiting.</summary>
    public void TimedOut(int serial)
    {
        if (serial == this.serial)
            Run();
    }

    void Run()
    {
        var waiting = start;
        start = null;
        waiting?.Invoke();
    }
}
