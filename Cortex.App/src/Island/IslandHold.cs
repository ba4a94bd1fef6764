namespace Cortex.App.Island;

/// <summary>How the island opens for a call under its pill.</summary>
public enum IslandHoldMove
{
    None,
    /// <summary>Open on the call screen.</summary>
    Open,
    /// <summary>Open on the card.</summary>
    Card,
    /// <summary>Open on the card, above the call screen.</summary>
    CardToTop,
}

/// <summary>Watches the reasons a call under the pill wants the person, and opens the island once for each
/// reason as it arrives: an approval on its card at the top, a card or draft on its card, anything else on
/// the call screen.</summary>
public sealed class IslandHold
{
    IslandCallReasons last;
    bool lastDraft;

    /// <summary>The move for <paramref name="reasons"/> and a draft waiting, given what was seen last.</summary>
    public IslandHoldMove Observe(IslandCallReasons reasons, bool draftWaiting)
    {
        var arrived = reasons & ~last & ~IslandCallReasons.HoldsCallScreen;
        var draftArrived = draftWaiting && !lastDraft;
        last = reasons;
        lastDraft = draftWaiting;
        if (arrived.HasFlag(IslandCallReasons.Approval)) return IslandHoldMove.CardToTop;
        if (draftArrived || arrived.HasFlag(IslandCallReasons.Card)) return IslandHoldMove.Card;
        return arrived == IslandCallReasons.None ? IslandHoldMove.None : IslandHoldMove.Open;
    }

    /// <summary>Starts over: every reason still there arrives again.</summary>
    public void Forget()
    {
        last = IslandCallReasons.None;
        lastDraft = false;
    }
}
