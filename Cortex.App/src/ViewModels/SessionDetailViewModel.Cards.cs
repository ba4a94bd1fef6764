using System.Globalization;
using Cortex.App.Call.TicketForm;
using Cortex.Core.Sessions.Translate;

namespace Cortex.App.ViewModels;

/// <summary>
/// What to render as a card in the live transcript. Some bubbles are
/// model-drawn cards: a weather bubble is drawn from the real forecast, an
/// inbox bubble from the mailbox, a ticket bubble from the form the model
/// picked, and a task bubble tracks a long-running background job. The rest
/// of a turn's output is the model's own narration, preceded by what the user
/// said and what its answer translates to.
/// </summary>
public sealed partial record TranscriptEntry(
    string Id,
    TranscriptRole Role,
    TranscriptKind Kind,
    string Text,
    string? Title = null,
    /// <summary>The table a form's fields take, for a ticket bubble.</summary>
    string? FormId = null,
    /// <summary>The filling-in state a ticket bubble carries.</summary>
    TicketFormCardViewModel? Card = null,
    /// <summary>The out-of-channel object an instance lifts from its call
    /// frame before clearing it; untyped because session state may not own
    /// the object's capability contract.</summary>
    object? Payload = null,
    /// <summary>How far into the conversation this landed. Null when that
    /// is not known.</summary>
    TimeSpan? At = null)
{
    /// <summary>
    /// Role alone decides this, so lines heard from others with the User role also pass. IsMine
    /// narrows to the technician's own.
    /// </summary>
    public bool IsUser => Role == TranscriptRole.User;

    /// <summary>Where this landed in the conversation: minutes, and hours
    /// past the first, so "2:07:04" never reads as 127 minutes. Null when
    /// nothing said when.</summary>
    public string? Stamp => At is { } span ? Clock(span) : null;

    /// <summary>
    /// Invariant culture keeps the digits and separators the same in every locale.
    /// </summary>
    public static string? Clock(TimeSpan elapsed)
    {
        // Negative spans clamp to zero, and the cast drops fractions, so 59.9 seconds reads
        // "00:59" and minus five seconds reads "00:00".
        int seconds = Math.Max(0, (int)elapsed.TotalSeconds);
        // Under an hour minutes are zero-padded, so 127 seconds gives "02:07". From 3600 on, hours
        // lead unpadded, so 7624 seconds gives "2:07:04".
        return seconds < 3600
            ? string.Create(CultureInfo.InvariantCulture, $"{seconds / 60:00}:{seconds % 60:00}")
            : string.Create(CultureInfo.InvariantCulture, $"{seconds / 3600}:{seconds / 60 % 60:00}:{seconds % 60:00}");
    }

    /// <summary>
    /// Every kind but Text counts as a card, including kinds whose KindLabel falls through to
    /// empty.
    /// </summary>
    public bool IsCard => Kind != TranscriptKind.Text;

    /// <summary>What was heard on the call and what it meant, when this line
    /// carries that rather than something typed or said aloud.</summary>
    public TranslateLine? Translation { get; init; }

    /// <summary>
    /// Only the presence of a translation decides this. Kind and role are not consulted.
    /// </summary>
    public bool IsTranslation => Translation is not null;

    /// <summary>A translated turn that was heard from someone rather than
    /// produced by the assistant itself.</summary>
    public bool IsHeardTurn => Translation is { IsCortex: false };

    /// <summary>Who said this line, when more than one person could have:
    /// the run is named once, the way a chat names each arrival rather than
    /// every message.</summary>
    public string? Speaker { get; init; }

    /// <summary>
    /// An empty Speaker counts as none, so it neither names a run nor prefixes SpokenLine.
    /// </summary>
    public bool HasSpeaker => !string.IsNullOrEmpty(Speaker);

    /// <summary>True for a line heard from someone else rather than one the
    /// technician typed or said.</summary>
    public bool IsFromOthers { get; init; }

    /// <summary>True for a line the signed-in technician actually said or typed.</summary>
    public bool IsMine => IsUser && !IsFromOthers;

    /// <summary>True when this line continues whoever spoke last, so the
    /// speaker is not named again.</summary>
    public bool ContinuesRun { get; init; }

    /// <summary>True when this line starts a run: a speaker named once above
    /// it, the way a chat design does when it carries several messages from
    /// one person.</summary>
    public bool ShowsSpeaker => HasSpeaker && !ContinuesRun;

    /// <summary>A run's name heads its first line only.</summary>
    public bool ShowsRunHeader => RunName is not null && !ContinuesRun;

    /// <summary>Who a line is attributed to, or null when it carries no one.
    /// The technician's own words read as "You"; a named speaker reads as
    /// that speaker; cards and heard turns carry no name; anything else is
    /// the assistant's.</summary>
    public string? RunName =>
        HasSpeaker ? Speaker
        : IsCard ? null
        : IsUser ? "You"
        : IsHeardTurn ? null
        : "Assistant";

    /// <summary>How this turn sounds when spoken: the speaker named,
    /// because the ear cannot show whose words these are.</summary>
    public string SpokenLine => HasSpeaker ? $"{Speaker}: {Text}" : Text;

    /// <summary>True when the entry sits inside an open ask card's range, so the
    /// surface holds it flush against the card rather than giving it the
    /// usual row margin. Defaults false so every other conversation is
    /// unchanged.</summary>
    public bool InAskCard { get; init; }

    /// <summary>Lowercase name of the leading language (the one heard), or of
    /// the speaker, for the little code that marks whose line this is.</summary>
    public string SpeakerLabel => Translation is { } line
        ? (line.HeardLanguage ?? string.Empty).ToLowerInvariant()
        : HasSpeaker ? Speaker!.ToLowerInvariant()
        : IsUser ? "you"
        : "assistant";

    /// <summary>
    /// Null when there is no translation or it names no translated language, whereas SpeakerLabel
    /// falls back to empty.
    /// </summary>
    public string? TranslatedLabel => Translation?.TranslatedLanguage?.ToLowerInvariant();

    /// <summary>What a live card's label names it as — not the artifact's
    /// own title. Empty for anything else: it reads as words, and labelling
    /// them would replace the reply the page exists to show.</summary>
    public string KindLabel => Kind switch
    {
        TranscriptKind.Media => "photo",
        TranscriptKind.Job => "task",
        TranscriptKind.TicketForm => "ticket",
        TranscriptKind.DesktopTask => "on your PC",
        TranscriptKind.Weather => "weather",
        TranscriptKind.Email => "inbox",
        TranscriptKind.Movie => "movies",
        TranscriptKind.Score => "scores",
        TranscriptKind.Video => "videos",
        TranscriptKind.Notes => "notes",
        TranscriptKind.Calendar => "calendar",
        TranscriptKind.ResultLink => "link",
        _ => string.Empty,
    };
}
