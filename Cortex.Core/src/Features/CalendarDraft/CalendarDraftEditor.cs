using System.Globalization;
using WireCalendarDraft = Cortex.Wire.Voice.CalendarDraft;

namespace Cortex.Core.Features.CalendarDraft;

/// <summary>
/// The calendar draft a call has up, as the person works on it: their edits to its fields, a start
/// time typed in words and read back, and the server's later revisions, which move the time but
/// leave the person's own edits standing.
/// </summary>
public sealed class CalendarDraftEditor
{
    private static readonly string[] TimeFormats = ["htt", "h tt", "h:mmtt", "h:mm tt", "H:mm", "HH:mm"];

    private bool _edited;

    /// <summary>Raised after the draft or the person's work on it changes.</summary>
    public event Action? Changed;

    /// <summary>The draft as the server last sent it; null when none is up.</summary>
    public WireCalendarDraft? Draft { get; private set; }

    /// <summary>The fields as the person sees them; null when no draft is up.</summary>
    public CalendarDraftFields? Fields { get; private set; }

    /// <summary>A start time typed in words, not yet read.</summary>
    public string? TypedWhen { get; private set; }

    /// <summary>The typed time as it was read, "2:00 PM"; null when nothing was read.</summary>
    public string? ReadBack { get; private set; }

    /// <summary>Why the typed time could not be read; null otherwise.</summary>
    public string? Problem { get; private set; }

    /// <summary>Takes a new draft from the server, replacing whatever was up.</summary>
    public void Receive(WireCalendarDraft draft)
    {
        Draft = draft;
        Fields = new CalendarDraftFields(draft.Title, draft.Location, draft.Start, draft.End);
        _edited = false;
        TypedWhen = null;
        ReadBack = null;
        Problem = null;
        Changed?.Invoke();
    }

    /// <summary>The person changed fields.</summary>
    public void Edit(Func<CalendarDraftFields, CalendarDraftFields> edit)
    {
        if (Fields is null) return;
        Fields = edit(Fields);
        _edited = true;
        Changed?.Invoke();
    }

    /// <summary>The person typed a start time in words ("2pm").</summary>
    public void TypeWhen(string text)
    {
        if (Fields is null) return;
        TypedWhen = text;
        Problem = null;
        Changed?.Invoke();
    }

    /// <summary>
    /// Reads the typed time as a time of day on the draft's own day, moving the end with it so
    /// the length stays; false, with <see cref="Problem"/> set, when the words are not a time.
    /// </summary>
    public bool ReadWhen()
    {
        if (Fields is not { Start: { } startText } fields || TypedWhen is null) return false;
        if (!DateTime.TryParseExact(TypedWhen.Trim().ToUpperInvariant(), TimeFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var typed))
        {
            Problem = $"“{TypedWhen}” isn't a time.";
            Changed?.Invoke();
            return false;
        }
        var start = DateTimeOffset.Parse(startText, CultureInfo.InvariantCulture);
        var length = fields.End is { } endText ? DateTimeOffset.Parse(endText, CultureInfo.InvariantCulture) - start : TimeSpan.Zero;
        var moved = new DateTimeOffset(start.Date + typed.TimeOfDay, start.Offset);
        Fields = fields with { Start = Iso(moved), End = fields.End is null ? null : Iso(moved + length) };
        ReadBack = typed.ToString("h:mm tt", CultureInfo.InvariantCulture);
        TypedWhen = null;
        _edited = true;
        Changed?.Invoke();
        return true;
    }

    /// <summary>
    /// Takes the server's later revision of the draft up: its times replace the person's, and the
    /// title and place the person edited stay theirs. An older or other draft is ignored.
    /// </summary>
    public void Update(WireCalendarDraft draft)
    {
        if (Draft is not { } held || Fields is not { } fields || held.Id != draft.Id || draft.Revision <= held.Revision) return;
        Draft = draft;
        Fields = _edited
            ? fields with { Start = draft.Start, End = draft.End }
            : new CalendarDraftFields(draft.Title, draft.Location, draft.Start, draft.End);
        TypedWhen = null;
        ReadBack = null;
        Problem = null;
        Changed?.Invoke();
    }

    /// <summary>Lets the draft go.</summary>
    public void Clear()
    {
        Draft = null;
        Fields = null;
        _edited = false;
        TypedWhen = null;
        ReadBack = null;
        Problem = null;
        Changed?.Invoke();
    }

    private static string Iso(DateTimeOffset moment) =>
        moment.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
}
