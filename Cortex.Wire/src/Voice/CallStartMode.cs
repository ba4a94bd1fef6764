namespace Cortex.Wire.Voice;

/// <summary>The mode a call starts in, when it does not start as a plain talk.</summary>
public enum CallStartMode
{
    Dictate,
    Desktop,
    Coding,
}
