namespace Cortex.App.Island;

/// <summary>A line the island shows once something is done: its mark, its text and an optional brand.</summary>
public sealed record IslandDoneLine(IslandDoneMark Mark, string Text, string? Brand = null)
{
    /// <summary>How long a done line stays on screen.</summary>
    public static readonly TimeSpan Shown = TimeSpan.FromSeconds(4);

    /// <summary>The line once an app the call asked for is connected: "Slack connected".</summary>
    public static IslandDoneLine Connected(IslandConnectRequest request) => new(IslandDoneMark.None, request.Label + " connected");
}
