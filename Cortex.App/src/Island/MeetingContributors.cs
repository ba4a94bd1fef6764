using Cortex.App.Shared;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Island;

/// One voice in the room: someone the meeting has heard, or you.
///
/// `Id` is what the grid and the highlight compare, never the name: two voices can keep their
/// numbers while people rename them, and the name is what the note writes with.
///
/// `ColorIndex` is per participant, not in arrival order: a voice dropping out between layouts
/// must not reassign the colors of the people still in them.
public sealed record MeetingParticipant(
    string Id,
    string DisplayName,
    string Initials,
    int ColorIndex,
    bool IsYou)
{
    /// How many avatar colors the assistant's own palette cycles through.
    public const int PaletteSize = 6;
}

/// Who is in the room and what they are called. What is shown never touches the transcript's
/// text: the stored labels are the stable join keys.
public static class MeetingParticipants
{
    /// The tile identifier for a stored speaker number: the key the grid, the highlight and
    /// the delivery wire compare on.
    public static string IdOf(int speaker) => $"speaker-{speaker}";

    /// Everyone the meeting has heard, you first.
    ///
    /// A speaker counts once they are in the transcript or wearing a name. Named before heard
    /// on purpose: a speaker renamed during synthesis re-fires SpeakerNamesReady straight away,
    /// and their name must already be where it belongs.
    public static IReadOnlyList<MeetingParticipant> From(NotetakeState state)
    {
        // The set drops repeats and sorts by number, so speaker 0 comes before any positive
        // speaker, which is what puts you first.
        var speakers = new SortedSet<int>(state.Segments.Select(s => s.Speaker)
            .Concat(state.Interims.Select(s => s.Speaker))
            .Concat(state.SpeakerNames.Keys));

        if (state.SplitsChannels)
        {
            // On split channels you get a tile before you have been heard.
            speakers.Add(0);
        }

        // Speaker 0 is you on a split microphone channel, named for a colleague or not.
        // `Speaker` stays the bridge's raw number: YouSpeaker, the meeting's audio pauses
        // and the merge keys still compare against 0, whatever colors the tiles.
        static MeetingParticipant For(NotetakeState state, int speaker) =>
            new (
                IdOf(speaker),
                state.SpeakerLabel(speaker),
                state.SpeakerNames.ContainsKey(speaker) || (state.SplitsChannels && speaker == 0) || state.Local
                    ? Shell.AccountMenu.Initials(state.SpeakerLabel(speaker))
                    : $"S{(state.SplitsChannels ? speaker : speaker + 1)}",
                ((speaker % MeetingParticipant.PaletteSize) + MeetingParticipant.PaletteSize) % MeetingParticipant.PaletteSize,
                state.SplitsChannels && speaker == 0);

        // Initials come from the label for a named speaker, for the split-channel you, or in a
        // local meeting. Otherwise they are "S" and a number, one-based unless channels split
        // (speaker 0 → S1). The color fold keeps negatives in range: −1 → 5.
        return [.. speakers.Select(speaker => For(state, speaker))];
    }
}

/// Whose turn it is.
///
/// Each speaker's first interim becomes a line by itself, so watching only Segments would
/// leave the ring on the previous speaker while a line is live. So every kind competes on
/// its own clock: the newest event wins outright.
public static class MeetingActiveSpeaker
{
    /// How long an event still makes its speaker talking. Longer than the flicker it has to
    /// cover (one interim landing between two finals), shorter than "no line for a while",
    /// which means silence rather than still speaking.
    public static readonly TimeSpan Hold = TimeSpan.FromMilliseconds(1500);

    public static string? Of(NotetakeState state, DateTimeOffset now)
    {
        // The last final and every interim compete. On an equal time the final keeps the turn,
        // since only a strictly later interim replaces it.
        DiarizedSegment? latest = state.Segments.Count > 0 ? state.Segments[state.Segments.Count - 1] : null;
        foreach (var interim in state.Interims)
        {
            if (latest is null || interim.At > latest.At)
            {
                latest = interim;
            }
        }

        // The age must be strictly under Hold: an event 1.4 s old still marks its speaker, one 1.5
        // s old does not.
        return latest is not null && now - latest.At < Hold
            ? MeetingParticipants.IdOf(latest.Speaker)
            : null;
    }
}

/// The meeting's faces.
///
/// This is what the grid merges with the waveform: one block of view state the island renders,
/// kept here rather than in the page so it is the same object everywhere the meeting is
/// presented, and so it is testable without a view model.
public sealed class MeetingParticipantsViewModel : ObservableObject
{
    private readonly Pages.Notes.NotetakeViewModel notes;
    private readonly MeetingTilesPreference preference;
    private readonly TimeProvider time;

    private IReadOnlyList<MeetingParticipant> participants = [];
    private string? activeId;
    private bool hidden;

    public MeetingParticipantsViewModel(
        Pages.Notes.NotetakeViewModel notes, MeetingTilesPreference preference, TimeProvider? time = null)
    {
        this.notes = notes;
        this.preference = preference;
        this.time = time ?? TimeProvider.System;
        // Read from the store once; after that the property is the source and writes through.
        hidden = preference.Hidden;
        notes.PropertyChanged += (_, _) => Refresh();
        Refresh();
    }

    public IReadOnlyList<MeetingParticipant> Participants => participants;

    public string? ActiveId => activeId;

    /// Whether you hide your own video, kept across launches.
    public bool Hidden
    {
        get => hidden;
        set
        {
            // The store is written only when the value actually changes.
            if (!Set(ref hidden, value))
            {
                return;
            }

            preference.Hidden = value;
        }
    }

    public ParticipantGridLayout Layout => ParticipantGrid.For(participants.Count);

    public IReadOnlyList<MeetingParticipant> Shown => ParticipantGrid.Shown(participants, activeId);

    public void Refresh()
    {
        var state = notes.State;
        var latest = MeetingParticipants.From(state);
        var active = MeetingActiveSpeaker.Of(state, time.GetUtcNow());

        // Records compare by value, so an unchanged roster with the same speaker raises nothing.
        if (latest.SequenceEqual(participants) && active == activeId)
        {
            return;
        }

        participants = latest;
        activeId = active;
        Raise(nameof(Participants));
        Raise(nameof(ActiveId));
        // Layout and Shown derive from the roster and the active id, so they are raised with them.
        Raise(nameof(Layout));
        Raise(nameof(Shown));
    }
}
