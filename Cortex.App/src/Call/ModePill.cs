namespace Cortex.App.Call;

/// <summary>One pill in the call's mode row: the mode, and whether it is on its way out or paused.</summary>
public sealed record ModePill(CallMode Mode, bool TurningOff = false, bool Paused = false)
{
    /// <summary>
    /// The pills for the modes on, in the row's order. Reconnecting stands alone: while the line is
    /// down, no mode is shown.
    /// </summary>
    public static IReadOnlyList<ModePill> Stack(
        bool desktopOn,
        bool codingOn,
        bool capturing,
        bool reconnecting,
        bool desktopTurningOff,
        bool codingTurningOff,
        bool capturePaused,
        bool translating)
    {
        if (reconnecting) return [new ModePill(CallMode.Reconnecting)];

        var pills = new List<ModePill>();
        if (translating) pills.Add(new ModePill(CallMode.Translating));
        if (desktopOn) pills.Add(new ModePill(CallMode.Desktop, desktopTurningOff));
        if (codingOn) pills.Add(new ModePill(CallMode.Coding, codingTurningOff));
        if (capturing) pills.Add(new ModePill(CallMode.Dictating, Paused: capturePaused));
        return pills;
    }
}
