namespace Cortex.App.Island;

/// The wings' meeting participants action.
///
/// Pure, so every platform phrases and badges it alike.
public static class MeetingParticipantsText
{
    /// The wings' action label, and the popover's heading.
    public const string Title = "Participants";

    public const string Hide = "Hide video";
    public const string Show = "Show video";

    /// Under every preview, always present, not only the first time iOS permits.
    public const string Caption = "Preview only. Only the audio is recorded.";

    public const string ShowHelp = "Show participants";

    /// <summary>
    /// Overflow(4) gives "+4".
    /// </summary>
    public static string Overflow(int count) => $"+{count}";

    /// Plural names the whole thing at once ("2 more participants"): a singular noun after a
    /// number reads as a mistake.
    public static string More(int count) => count == 1 ? "1 more participant" : $"{count} more participants";

    public static string Speaking(string name) => $"{name}, speaking";
}

/// The live grid's layout.
///
/// The shell owns per-participant media views; this is just the shape those views are laid out
/// in, and how many are folded away.
public readonly record struct ParticipantGridLayout(int Columns, int Rows, int Tiles, int Overflow)
{
    public bool HasOverflow => Overflow > 0;
}

/// The live grid's shape, widest the wings will allow.
///
/// `Rows` sizes the strip's height, so it drives the window lift and the expanded frame's
/// height (island.rs STRIP_H); those follow the count because the grid sets the height, not
/// because the shape was redrafted. Pure, so a pixel frame can be cut before anyone is in the
/// room.
public static class ParticipantGrid
{
    /// The most circles the grid lays out; anyone past this sits under a `+N` tile.
    public const int MaxSlots = 6;

    /// <summary>
    /// Zero keeps a 1×1 empty frame; two stack in one column; three or four fill 2×2; five or six
    /// fill 2×3. Past six, five circles show and the last slot holds the +N tile: 9 gives Tiles 5,
    /// Overflow 4.
    /// </summary>
    public static ParticipantGridLayout For(int count)
    {
        return count switch
        {
            <= 0 => new ParticipantGridLayout(1, 1, 0, 0),
            1 => new ParticipantGridLayout(1, 1, 1, 0),
            2 => new ParticipantGridLayout(1, 2, 2, 0),
            <= 4 => new ParticipantGridLayout(2, 2, count, 0),
            <= MaxSlots => new ParticipantGridLayout(2, 3, count, 0),
            _ => new ParticipantGridLayout(2, 3, MaxSlots - 1, count - (MaxSlots - 1)),
        };
    }

    /// The participants the grid will actually lay out: all of them while there are no more than
    /// `MaxSlots`, otherwise the first ones and the `+N` tile's count behind them.
    ///
    /// Who is talking must never be behind the tile that says how many are: the active speaker
    /// substitutes for the last of the shown ones rather than growing the grid again.
    public static IReadOnlyList<MeetingParticipant> Shown(IReadOnlyList<MeetingParticipant> participants, string? activeId)
    {
        var layout = For(participants.Count);
        // A new list, so the substitution below never alters the caller's roster.
        var shown = participants.Take(layout.Tiles).ToList();
        // Swaps only when there is overflow and the active speaker is folded away; an id missing
        // from the roster leaves the list as taken.
        var speaker = layout.HasOverflow && activeId is not null && shown.All(p => p.Id != activeId)
            ? participants.FirstOrDefault(p => p.Id == activeId)
            : null;
        if (speaker is not null)
        {
            // Replacing rather than appending keeps the count at Tiles.
            shown[shown.Count - 1] = speaker;
        }

        return shown;
    }
}
