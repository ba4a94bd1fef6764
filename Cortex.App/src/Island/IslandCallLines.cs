using Cortex.App.ViewModels;

namespace Cortex.App.Island;

/// <summary>What the island reads off a call: its trouble, and its last exchange.</summary>
public static partial class IslandCallLines
{
    /// <summary>
    /// A failed line, or one reconnecting; null for a call going well. A failed call that is no
    /// longer active is over, and only then is working offline offered.
    /// </summary>
    public static IslandTrouble? Trouble(CallViewModel call)
    {
        if (call.StatusLineState == CallLineState.Reconnecting)
            return new IslandTrouble(false, "Reconnecting…", null, false, false, "Reconnecting");
        if (!call.StatusIsError) return null;

        var dead = !call.IsActive;
        var status = call.StatusLabel;
        var message = call.ErrorMessage;
        return new IslandTrouble(true, status, message, dead, dead && call.OffersWorkOffline,
            message is null ? status : $"{status}. {message}");
    }

    /// <summary>
    /// The last exchange: the assistant's words still coming or last said, with the person's line
    /// before them; else the person's words still heard or last said. Null before anything is said.
    /// </summary>
    public static IslandTalk? Talk(IReadOnlyList<TranscriptEntry> transcript, string interim, string streaming)
    {
        var words = transcript.Where(entry => !entry.IsCard).ToList();
        var lastUser = words.LastOrDefault(entry => entry.IsUser)?.Text;
        if (streaming.Length > 0) return new IslandTalk(streaming, lastUser, true);
        if (interim.Length > 0) return new IslandTalk(interim, null, false);
        if (words.Count == 0) return null;

        var last = words[^1];
        if (last.IsUser) return new IslandTalk(last.Text, null, false);
        var heard = words.Take(words.Count - 1).LastOrDefault(entry => entry.IsUser)?.Text;
        return new IslandTalk(last.Text, heard, true);
    }
}
