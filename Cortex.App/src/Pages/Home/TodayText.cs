namespace Cortex.App.Pages.Home;

/// <summary>The words of the Today card's labels and actions.</summary>
public static class TodayText
{
    public const string New = "New";
    public const string View = "View";
    public const string Retry = "Retry";
    public const string Next = "Next";
    public const string BriefingFailed = "Your briefing didn't come through.";
}
