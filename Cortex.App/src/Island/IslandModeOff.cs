using Cortex.App.ViewModels;

namespace Cortex.App.Island;

/// <summary>The mode a call can turn off from the island: the menu row's words, and whether it is already
/// on its way off.</summary>
public sealed record IslandModeOff(string Name, bool TurningOff)
{
    /// <summary>Desktop mode while it is on, else coding mode while it is shown; null with neither.</summary>
    public static IslandModeOff? For(CallViewModel call) =>
        call.DesktopModeOn ? new IslandModeOff(call.DesktopModeTurnOffName, call.DesktopModeTurningOff)
        : call.CodingModeShown ? new IslandModeOff(call.CodingModeTurnOffName, call.CodingModeTurningOff)
        : null;
}
