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

    /// <summary>The call key, as the WinUI head names <see cref="Listen"/>.</summary>
    Call = Listen,

    /// <summary>The desktop-mode key, as the WinUI head names <see cref="Send"/>.</summary>
    Desktop = Send,
}
