using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Runner;

namespace Cortex.App.Island;

/// <summary>Desktop mode as the island shows it: on (by a call acting on this PC, or set from outside one),
/// on its way off, and whether it asks before each step.</summary>
public readonly record struct IslandDesktopMode(bool On, bool TurningOff, bool Asks)
{
    /// <summary>The mode as <paramref name="call"/> and <paramref name="forced"/> have it.</summary>
    public static IslandDesktopMode Here(CallViewModel call, DesktopModeOverride? forced) => new(
        call.IsActive && call.DesktopModeOn && call.DesktopModeHere || forced?.On == true,
        call.DesktopModeTurningOff,
        forced?.Asks == true);

    /// <summary>Asks <paramref name="call"/> to turn desktop mode off, as its own button does.</summary>
    public static void TurnOff(CallViewModel call)
    {
        if (call.TurnOffDesktopModeCommand.CanExecute(null)) call.TurnOffDesktopModeCommand.Execute(null);
    }
}
