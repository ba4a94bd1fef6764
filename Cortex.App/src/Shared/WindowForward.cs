namespace Cortex.App.Shared;

/// <summary>
/// Tells the running instance that a second launch forwarded to it, so the
/// platform layer can bring its window forward.
///
/// Holds no state, so there is nothing to release at disposal.
/// </summary>
public sealed class WindowForward
{
    /// <summary>The instance this launch forwarded its message to has been shown.</summary>
    public event Action? CameForward;

    /// <summary>
    /// Resurfaces this instance after a forward. Raised with no
    /// subscriber the wake is lost and the window stays hidden.
    /// </summary>
    public void Raise() => CameForward?.Invoke();
}
