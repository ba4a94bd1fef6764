namespace Cortex.App.Pages.Home;

/// <summary>The words of Home's nudge to connect accounts, its banners, sections and buttons.</summary>
public static class HomeText
{
    public const string ConnectNudgeBody = "Connect your email and calendar, and your day shows up here.";
    public const string ConnectNudgeAction = "Connect";
    public const string ConnectNudgeNotNow = "Not now";
    public const string InspirationHeader = "More to try";
    public const string GuestBannerTitle = "Create an account to keep your conversations and get your daily briefing.";
    public const string NotesEmpty = "Notes from your meetings show up here.";
    public const string RecordMeeting = "Record meeting";
}
