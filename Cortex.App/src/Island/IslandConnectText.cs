namespace Cortex.App.Island;

/// <summary>The words of the island's lines about connecting an app.</summary>
public static class IslandConnectText
{
    /// <summary>The line once an app is connected: "Slack connected".</summary>
    public static string Connected(string app) => app + " connected";
}
