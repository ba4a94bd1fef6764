using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Home;

/// <summary>
/// Home as the program builds it over the shell: a suggestion, Start call and the empty state start a call the way
/// the shell starts one from Home, Record meeting presents the meeting, and the rows, links, Improve cards and the guest
/// banner open the shell's pages. A guest is whoever is not signed in; signing out offers the dismissed cards again.
/// </summary>
public static class HomeOnShell
{
    public static HomeViewModel Build(
        ShellViewModel shell,
        BriefingStore briefings,
        IUserSettings settings,
        Func<bool> signedIn,
        Func<bool> briefingOn,
        CallHistoryStore calls,
        LocalMeetingStore? meetings,
        Action<Action> marshal,
        Func<string?>? owner = null,
        NotetakeHistoryStore? notes = null,
        ProfileStore? profile = null)
    {
        var home = new HomeViewModel(
            briefings, settings, signedIn, () => !signedIn(),
            row => shell.StartInIsland("home", row.Prompt), () => shell.Destination = ShellDestination.Recent,
            briefingOn, marshal: marshal,
            connectApps: () => shell.Open(new NavTarget(NavKinds.ConnectedApps)),
            openBriefing: () => shell.Open(new NavTarget(NavKinds.BriefingDetail, shell.Home?.LatestBriefing?.Id)),
            startCall: () => shell.StartInIsland("home"),
            recordMeeting: () => shell.PresentMeeting(),
            openCall: row => shell.Open(new NavTarget(NavKinds.RecentCall, row.Id)),
            // Deleted from the call history on the service, so the next look at the history leaves it out too.
            deleteCall: row => _ = calls.DeleteAsync(Guid.Parse(row.Id)),
            calls: calls,
            meetings: meetings,
            openNote: id => shell.Open(new NavTarget(NavKinds.Note, id)),
            seeAll: section => shell.Open(new NavTarget(section)),
            openImprove: card => shell.Open(card.Kind switch
            {
                ImproveCardKind.VerifyPhone => new NavTarget(NavKinds.VerifyPhone),
                ImproveCardKind.AddContact => new NavTarget(NavKinds.Personalize, "sms"),
                // The briefing's reminders open the You leaf, whose notifications turn the Daily briefing on (the
                // notifications key has no view of its own).
                _ => new NavTarget(NavKinds.Personalize, "personal"),
            }),
            createAccount: () => shell.ShowsSignIn = true,
            owner: owner,
            notes: notes,
            profile: profile);
        shell.SignOutRequested += home.SignOut;
        return home;
    }
}
