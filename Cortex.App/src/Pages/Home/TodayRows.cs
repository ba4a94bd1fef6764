using System.Globalization;

namespace Cortex.App.Pages.Home;

/// <summary>The words the Today card's rows are made of.</summary>
public static class TodayRows
{
    /// <summary>A briefing's slot as the card names it: <c>Evening</c> for the evening slot, otherwise <c>Morning</c>.</summary>
    public static string BriefingDetail(string slotKey)
        => string.Equals(slotKey, "evening", StringComparison.OrdinalIgnoreCase) ? "Evening" : "Morning";

    /// <summary>The date line: "Monday, December 14".</summary>
    public static string DateLine(DateTime local) => local.ToString("dddd, MMMM d", CultureInfo.CurrentCulture);
}
