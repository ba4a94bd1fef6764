namespace Cortex.Core.CallKey;

/// <summary>The three jobs a tap key can have.</summary>
public enum TapKey
{
    /// <summary>Starts and ends a call.</summary>
    Listen,

    /// <summary>Held to dictate.</summary>
    Dictation,

    /// <summary>Starts and stops desktop mode.</summary>
    Send,

    /// <summary>The head's name for <see cref="Listen"/>.</summary>
    Call = Listen,

    /// <summary>The head's name for <see cref="Send"/>.</summary>
    Desktop = Send,
}
