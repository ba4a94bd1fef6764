using Cortex.App.Shared;

namespace Cortex.App.Pages.Home;

/// <summary>A recent call as Home lists it: its heading, when it was, how it ended, and the jobs it left running.</summary>
public sealed record CallRow(string Id, string Heading, string When, string Outcome, string Glyph, Tone GlyphTone, int RunningJobs = 0)
{
    public bool HasOutcome => Outcome.Length > 0;

    public bool HasRunningJobs => RunningJobs > 0;

    /// <summary>"1 job running", "3 jobs running".</summary>
    public string RunningJobsLabel => RunningJobs == 1 ? "1 job running" : $"{RunningJobs} jobs running";
}

/// <summary>A card of Home's Improve section: something the user can do to get more out of the assistant.</summary>
public sealed record ImproveCard(ImproveCardKind Kind, string Title, string Subtitle, string Glyph, bool Dismissible);

/// <summary>A list as Home shows it: its name and the count or date beside it.</summary>
public sealed record ListRow(string Id, string Name, string Trailing, bool IsFirst);

/// <summary>A note as Home shows it, with the command that opens it.</summary>
public sealed record NoteRow(string Id, string Text, string Subtitle, string ThumbnailGlyph, RelayCommand Open)
{
    /// <summary>The note's picture; none for a note without one, which shows its glyph.</summary>
    public NoteThumbnail Thumbnail { get; init; } = NoteThumbnail.None;
}

/// <summary>A note's picture, by its address; <see cref="ShowsImage"/> once there is one.</summary>
public sealed record NoteThumbnail(string? Image)
{
    public static readonly NoteThumbnail None = new((string?)null);

    public bool ShowsImage => Image is not null;
}

/// <summary>An agent's proposal waiting for review, as Home's needs-you template binds it.</summary>
public sealed record NeedsReviewRow(string Icon, string Title, string StepSummary, int ActionCount, string OperatorName, IReadOnlyList<HomePath> Paths)
{
    public bool HasStepSummary => StepSummary.Length > 0;
}

/// <summary>A path a proposal touches, as a line under it.</summary>
public sealed record HomePath(string Text);

/// <summary>What is next on the Today card, with the preparation it asks for.</summary>
public sealed record TodayNextRow(string Line, string? Prep)
{
    public bool HasPrep => !string.IsNullOrEmpty(Prep);

    /// <summary>What a screen reader says for the row: the line, then the preparation.</summary>
    public string Spoken => HasPrep ? $"{Line}, {Prep}" : Line;
}
