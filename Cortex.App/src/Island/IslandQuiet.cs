using Cortex.App.ViewModels;

namespace Cortex.App.Island;

/// <summary>What the island does for a quiet call (its voice off) under the pill.</summary>
public enum IslandQuietMove
{
    None,
    /// <summary>Fold the panel opened for a reply, now the call speaks again.</summary>
    Fold,
    /// <summary>Open on the call, for a reply nobody hears.</summary>
    Reveal,
}

/// <summary>What a quiet call's watch reads: whether the voice is off, how many replies it has, whether the
/// person is typing, and the panel.</summary>
public sealed record IslandQuietFacts(bool Quiet, int Replies, bool Composing, bool PanelOpen, bool FullCall);

/// <summary>When a call opens the panel at its start, and the facts its quiet watch reads.</summary>
public static class IslandQuiet
{
    /// <summary>A call translating, with its voice off, or with a reason to be looked at opens on the panel,
    /// as it has to be read or typed into.</summary>
    public static bool OpensAtStart(bool translates, bool voiceOff, IslandCallReasons reasons) =>
        translates || voiceOff || reasons != IslandCallReasons.None;

    /// <summary>The facts of <paramref name="call"/> with the panel as it is.</summary>
    public static IslandQuietFacts Facts(CallViewModel call, bool panelOpen, bool fullCall) =>
        new(call.IsOutputMuted, call.Transcript.Count(entry => !entry.IsUser && !entry.IsCard), call.IsComposing, panelOpen, fullCall);
}

/// <summary>Watches a quiet call under the pill: a reply that arrives while the panel is folded opens it,
/// and once the call speaks again a panel this opened folds, unless the person is typing or it is full size.</summary>
public sealed class IslandQuietCall
{
    int seen = -1;
    bool revealed;

    /// <summary>The move for <paramref name="facts"/>; the first look only notes the replies already there.</summary>
    public IslandQuietMove Observe(IslandQuietFacts facts)
    {
        if (seen < 0 || facts.PanelOpen && facts.Replies > seen)
        {
            // Replies shown in an open panel have been seen.
            seen = facts.Replies;
        }
        else if (facts.Quiet && !facts.PanelOpen && facts.Replies > seen)
        {
            seen = facts.Replies;
            revealed = true;
            return IslandQuietMove.Reveal;
        }

        if (revealed && !facts.Quiet && facts.PanelOpen && !facts.FullCall && !facts.Composing)
        {
            revealed = false;
            return IslandQuietMove.Fold;
        }

        return IslandQuietMove.None;
    }

    /// <summary>The person dealt with the island: what is there now counts as seen, and the panel is theirs.</summary>
    public void Handled()
    {
        seen = -1;
        revealed = false;
    }

    /// <summary>The call left the island: the watch starts over with the next one.</summary>
    public void Forget() => Handled();
}
