namespace Cortex.App.Island;

/// <summary>The island's words about itself and the displays it can rest on.</summary>
public static class IslandCaption
{
    /// <summary>The call alert while a dropped call is coming back.</summary>
    public const string Reconnecting = "Reconnecting…";

    /// <summary>"Display 1 (main)", "Display 2".</summary>
    public static string DisplayName(int number, bool primary) =>
        primary ? $"Display {number} (main)" : $"Display {number}";
}
