namespace Cortex.App.Pages.Home;

/// <summary>The words of Home's nudge to connect accounts.</summary>
public static class HomeText
{
    public const string ConnectNudgeBody = "Connect your email and calendar, and your day shows up here.";
    public const string ConnectNudgeAction = "Connect";
    public const string ConnectNudgeNotNow = "Not now";
}
