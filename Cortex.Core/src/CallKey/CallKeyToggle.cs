namespace Cortex.Core.CallKey;

/// <summary>
/// A tap key that starts a session when none is live and ends the live one otherwise.
/// </summary>
/// <param name="isLive">Whether a session is live now.</param>
/// <param name="start">Starts a session.</param>
/// <param name="end">Ends the live session.</param>
public sealed class CallKeyToggle(Func<bool> isLive, Action start, Action end)
{
    /// <summary>Acts on one tap and says what it did.</summary>
    public CallKeyTap Tap()
    {
        if (isLive())
        {
            end();
            return CallKeyTap.Ended;
        }
        start();
        return CallKeyTap.Started;
    }
}

/// <summary>What one tap of a toggle key did.</summary>
public enum CallKeyTap
{
    /// <summary>No session was live, so one was started.</summary>
    Started,

    /// <summary>A session was live, so it was ended.</summary>
    Ended,
}
