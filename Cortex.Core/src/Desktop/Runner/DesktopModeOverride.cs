namespace Cortex.Core.Desktop.Runner;

/// <summary>Desktop mode set from outside a call: on or off, whether it asks before each step, and a word
/// each time it changes.</summary>
public sealed class DesktopModeOverride
{
    /// <summary>Whether desktop mode is set on.</summary>
    public bool On { get; private set; }

    /// <summary>Whether it asks before each step.</summary>
    public bool Asks { get; private set; }

    /// <summary>Raised after each change.</summary>
    public event Action? Changed;

    /// <summary>Sets the mode on or off; asking only applies while on.</summary>
    public void Set(bool on, bool asks = false)
    {
        On = on;
        Asks = on && asks;
        Changed?.Invoke();
    }
}
