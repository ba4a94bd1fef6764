namespace Cortex.App.Call;

/// <summary>Who, or what, ended a call.</summary>
public enum CallEndSource
{
    /// <summary>The app ended it itself.</summary>
    App,
    /// <summary>The hang-up button.</summary>
    Button,
    /// <summary>The mode the call was in moved on.</summary>
    Mode,
    /// <summary>The pill by the orb.</summary>
    Pill,
    /// <summary>The tap key.</summary>
    TapKey,
    /// <summary>The person said so.</summary>
    Voice,
}
