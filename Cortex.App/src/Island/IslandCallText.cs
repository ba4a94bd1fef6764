using Cortex.App.Modes;

namespace Cortex.App.Island;

/// <summary>The island's own short words about calls and the modes they start in.</summary>
public static class IslandCallText
{
    /// <summary>What a mode needs first, short enough for the island's caption; null when it
    /// needs nothing, or nothing the island names.</summary>
    public static string? SetupLine(ModeSetup setup) => setup switch
    {
        ModeSetup.DesktopControl => "Needs Desktop Control",
        ModeSetup.CodingAgent => "Needs a coding agent",
        ModeSetup.OfflineModel => "Needs the offline model",
        _ => null,
    };

    /// <summary>A call's caption with its running clock after it, such as "Recording · 01:23".</summary>
    public static string Line(string status, string clock) => $"{status} · {clock}";
}
