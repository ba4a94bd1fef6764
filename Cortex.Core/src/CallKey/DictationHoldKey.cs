namespace Cortex.Core.CallKey;

/// <summary>
/// The dictation key as a hold: pressed, then confirmed as held once it has stayed down for
/// <see cref="HoldFor"/>, then released. A press let go before that is a tap, never a hold.
/// </summary>
public sealed class DictationHoldKey(TimeProvider time)
{
    /// <summary>What one reading of the key changed.</summary>
    public enum Change
    {
        None,
        Pressed,
        Held,
        Released,
    }

    /// <summary>How long the key stays down before it counts as held.</summary>
    public static readonly TimeSpan HoldFor = TimeSpan.FromMilliseconds(250);

    private DateTimeOffset pressedAt;

    /// <summary>Whether the key is down.</summary>
    public bool IsDown { get; private set; }

    /// <summary>Whether the press has been confirmed as a hold.</summary>
    private bool held;

    /// <summary>The key went down; a second press while it is down changes nothing.</summary>
    public Change Press()
    {
        if (IsDown)
            return Change.None;
        IsDown = true;
        held = false;
        pressedAt = time.GetUtcNow();
        return Change.Pressed;
    }

    /// <summary>Held once the key has been down for <see cref="HoldFor"/>; reported only the first time.</summary>
    public Change Confirm()
    {
        if (!IsDown || held || time.GetUtcNow() - pressedAt < HoldFor)
            return Change.None;
        held = true;
        return Change.Held;
    }

    /// <summary>The key came up; nothing when it was not down.</summary>
    public Change Release()
    {
        if (!IsDown)
            return Change.None;
        IsDown = held = false;
        return Change.Released;
    }
}
