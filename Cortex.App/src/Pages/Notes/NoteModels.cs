using Cortex.App.Pages.Details;
using Cortex.Wire.Meetings;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// One spoken moment in the saved meeting.
/// </summary>
/// <param name="Speaker">The number the capture gave the speaker.</param>
/// <param name="Name">The name they were given.</param>
/// <param name="Text">What they said.</param>
/// <param name="StartMs">
/// Where in the recording it was said, in milliseconds; null when the
/// capture did not keep a clock. The same clock as a
/// <see cref="NoteActionRow"/> and a <see cref="NoteLine"/>.
/// </param>
/// <param name="IsHighlighted">
/// Whether this moment is the pinned one (search).
/// </param>
public sealed record NoteTurn(
    int Speaker,
    string Name,
    string Text,
    int? StartMs = null,
    bool IsHighlighted = false)
{
    /// <summary>
    /// Invariant casing keeps the heading the same under any user culture, such as the Turkish
    /// dotted i.
    /// </summary>
    public string NameUpper => Name.ToUpperInvariant();

    /// <summary>
    /// Where in the recording it was said, as <c>hh:mm:ss</c> - empty
    /// without a clock.
    /// </summary>
    public string At => StartMs is int ms ? MeetingExport.Clock(ms) : "";
}

/// <summary>
/// One person in the saved meeting, as the capture heard them.
/// </summary>
/// <param name="Speaker">The number the capture gave the voice.</param>
/// <param name="Name">The name they were given.</param>
public sealed record NoteSpeaker(
    int Speaker,
    string Name);

/// <summary>
/// An action row as the view shows it.
/// </summary>
/// <param name="Id">The key a change to this row names.</param>
/// <param name="Content">The action itself.</param>
/// <param name="Owner">Who the capture heard take it on; empty when it didn't.</param>
/// <param name="Due">When it is due, in the words said; empty when not.</param>
/// <param name="AtMs">
/// Where in the recording it was agreed, in milliseconds; null when the
/// capture did not keep a clock. The same clock as a
/// <see cref="NoteTurn"/> and a <see cref="NoteLine"/>.
/// </param>
/// <param name="Done">Whether it has been done.</param>
/// <param name="LinkLabel">The record behind it, by name; empty when it has none.</param>
/// <param name="Link">Where that record is.</param>
/// <param name="CanCheck">Whether the row offers the control that marks it done or not done.</param>
/// <param name="ShowsDue">Whether the row shows when it is due.</param>
/// <param name="ShowsSaidAt">Whether the row shows where in the recording it was agreed.</param>
public sealed record NoteActionRow(
    string Id,
    string Content,
    string Owner,
    string Due,
    int? AtMs,
    bool Done,
    string LinkLabel,
    Uri? Link,
    bool CanCheck = false,
    bool ShowsDue = true,
    bool ShowsSaidAt = true)
{
    /// <summary>
    /// Where in the recording the row was said, as <c>hh:mm:ss</c> - empty
    /// without a clock.
    /// </summary>
    public string SaidAt => AtMs is int ms ? MeetingExport.Clock(ms) : "";

    /// <summary>
    /// Goes by the formatted text rather than AtMs, so it is false whenever SaidAt comes back
    /// empty.
    /// </summary>
    public bool HasSaidAt => SaidAt.Length > 0;

    public bool HasLink => Link is not null;

    /// <summary>
    /// This is built even without a clock, so show it only when HasSaidAt is true.
    /// </summary>
    public string JumpLabel => DetailsText.Notes.JumpTo(SaidAt);

    /// <summary>
    /// Names the change the control will make, not the current state, so a done row offers "Mark
    /// not done".
    /// </summary>
    public string CheckLabel => Done ? "Mark not done" : "Mark done";

    /// <summary>
    /// Adds the content so each row's control has its own name even though every label reads the
    /// same, e.g. "Mark done: Send the deck".
    /// </summary>
    public string CheckName => $"{CheckLabel}: {Content}";
}

/// <summary>
/// One thing said, readable to the reader, with who said it and when
/// when the capture kept them - the same clock as a
/// <see cref="NoteActionRow"/> and the <see cref="NoteTurn"/> list.
/// </summary>
public sealed record NoteLine(
    string Text,
    string Who,
    int? AtMs)
{
    public string SaidAt => AtMs is int ms ? MeetingExport.Clock(ms) : "";

    public bool HasSaidAt => SaidAt.Length > 0;

    /// <summary>
    /// A Who of only spaces still counts as someone; only the empty string hides it.
    /// </summary>
    public bool HasWho => Who.Length > 0;

    public string JumpLabel => DetailsText.Notes.JumpTo(SaidAt);
}

/// <summary>
/// One person in the cast, with an optional role.
/// </summary>
public sealed record NoteCastRow(
    string Name,
    string Role)
{
    /// <summary>
    /// Only an empty role hides it; spaces alone still count as a role.
    /// </summary>
    public bool HasRole => Role.Length > 0;
}

/// <summary>
/// One step recovered from the meeting, with its number.
/// </summary>
/// <param name="Number">Its place in the list.</param>
/// <param name="Text">The step itself.</param>
public sealed record NoteStep(
    int Number,
    string Text)
{
    /// <summary>
    /// Number 3 gives "3."; the number is shown as given, so 0 or a negative prints too.
    /// </summary>
    public string Marker => $"{Number}.";
}
