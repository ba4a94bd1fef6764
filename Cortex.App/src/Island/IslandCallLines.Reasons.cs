using Cortex.App.ViewModels;

namespace Cortex.App.Island;

public static partial class IslandCallLines
{
    /// <summary>Why <paramref name="call"/> wants the person, the task waiting on them when
    /// <paramref name="awaitingPerson"/>.</summary>
    public static IslandCallReasons Reasons(CallViewModel call, bool awaitingPerson) =>
        Reasons(new IslandCallFacts(call.Transcript, call.ShowsOffline, call.HasLocalApprovals || call.HasMcpApprovals, awaitingPerson));

    /// <summary>Why a call with <paramref name="facts"/> wants the person: a card last in its transcript
    /// counts as one waiting.</summary>
    public static IslandCallReasons Reasons(IslandCallFacts facts)
    {
        var reasons = IslandCallReasons.None;
        if (facts.ShowsOffline) reasons |= IslandCallReasons.Offline;
        if (facts.Approvals) reasons |= IslandCallReasons.Approval;
        if (facts.AwaitingPerson) reasons |= IslandCallReasons.AwaitingPerson;
        if (facts.CardWaiting || facts.Transcript.Count > 0 && facts.Transcript[^1].IsCard) reasons |= IslandCallReasons.Card;
        return reasons == IslandCallReasons.None ? reasons : reasons | IslandCallReasons.HoldsCallScreen;
    }

    /// <summary>Whether a call's line failed (an error, or ended with a retry offered), unless it went offline.</summary>
    public static bool Failed(CallLineState state, bool offersRetry, bool showsOffline) =>
        (state == CallLineState.Error || offersRetry) && !showsOffline;
}
