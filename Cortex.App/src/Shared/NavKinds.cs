/*
 * String names for every navigation target the shell can open, kept in one place so senders and
 * the shell agree on them.
 */
namespace Cortex.App.Shared;

/// <summary>The kinds of <see cref="NavTarget"/> the shell opens, by name.</summary>
public static class NavKinds
{
    public const string Back = "back";
    public const string Call = "call";
    public const string Notetake = "notetake";
    public const string Meeting = "meeting";
    public const string Home = "home";
    public const string Recent = "recent";
    public const string Personalize = "personalize";
    public const string Personal = "personal";
    public const string ConnectedApps = "connected-apps";
    public const string Routines = "routines";
    public const string Computer = "computer";
    public const string AccountDeleted = "account-deleted";
    public const string AllCalls = "all-calls";
    public const string Approvals = "approvals";
    public const string Briefing = "briefing";
    public const string BriefingDetail = "briefing-detail";
    public const string Job = "job";
    public const string Note = "note";
    public const string Notes = "notes";
    /// <summary>
    /// The two Recent detail targets use a slash-separated name, unlike the others.
    /// </summary>
    public const string RecentCall = "recent/call";
    public const string RecentJob = "recent/job";
    public const string VerifyPhone = "verify-phone";
}
