using System.Globalization;

namespace Cortex.App.Island;

/// <summary>Wording shared by the meeting island's views.</summary>
public static class IslandMeetingText
{
    /// <summary>
    /// How many items a section holds, named by its heading in lower case: (2, "Key points")
    /// gives "2 key points", (1, "Steps") gives "1 step".
    /// </summary>
    public static string Count(int count, string heading)
    {
        var noun = heading.ToLower(CultureInfo.CurrentCulture);
        if (count == 1 && noun.EndsWith('s')) noun = noun[..^1];
        return count.ToString(CultureInfo.InvariantCulture) + " " + noun;
    }
}
