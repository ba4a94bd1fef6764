namespace Cortex.App.Island;

/// <summary>The docked orb's Up-menu reading of the Esc keys.</summary>
public static class DockedOrbMenuKeys
{
    /// <summary>Whether a key took back or closed the Up menu's hub.</summary>
    public static bool HandsBack(IslandMenuItemKind? picked, bool typing) => picked switch
    {
        IslandMenuItemKind.WakeSettingsLink => false,
        IslandMenuItemKind.CallDevices => false,
        IslandMenuItemKind.CallChangeMode => true,
        IslandMenuItemKind.CallShowFull => true,
        IslandMenuItemKind.CallShowLook => false,
        IslandMenuItemKind.CallType => !typing,
        _ => true,
    };
}
