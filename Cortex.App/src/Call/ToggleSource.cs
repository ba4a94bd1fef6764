namespace Cortex.App.Call;

/// <summary>Where a mic or sound toggle came from.</summary>
public enum ToggleSource
{
    /// <summary>A control on screen.</summary>
    Button,

    /// <summary>The keyboard shortcut.</summary>
    Hotkey,

    /// <summary>The island's pill.</summary>
    Pill,

    /// <summary>The person some other way, such as a menu.</summary>
    User,
}
