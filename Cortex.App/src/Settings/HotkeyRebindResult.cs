namespace Cortex.App.Settings;

/// <summary>What became of a new hotkey chord.</summary>
public enum HotkeyRebindResult
{
    Rebound,

    /// <summary>The name the demo settings page reads for <see cref="Rebound"/>.</summary>
    Changed = Rebound,

    /// <summary>The chord has none of Ctrl, Alt or Win, or no key.</summary>
    Invalid,
    UnsupportedKey,
    ChordTaken,

    /// <summary>The name the Desktop Control page reads for <see cref="Rebound"/>.</summary>
    Applied = Rebound,
}
