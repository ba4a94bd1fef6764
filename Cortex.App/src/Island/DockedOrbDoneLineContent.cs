namespace Cortex.App.Island;

/// <summary>
/// What the docked orb says about a finished write: a mark, the text shown, an optional brand and
/// an optional spoken form of the text.
/// </summary>
public sealed record DockedOrbDoneLineContent(DockedOrbDoneMark Mark, string Text, string? Brand = null, string? Spoken = null)
{
    /// <summary>How long the bubble holds a finished write.</summary>
    public static readonly TimeSpan Held = IslandDoneLine.Shown;

    /// <summary>The seconds the bubble takes to fade in.</summary>
    public const double FadeIn = 0.2;

    /// <summary>The seconds it takes the bubble to dissolve.</summary>
    public const double FadeOut = 0.25;

    /// <summary>What is read aloud: the spoken form when there is one, else the text.</summary>
    public string Announcement => Spoken ?? Text;

    /// <summary>The orb's line for an island done line.</summary>
    public static DockedOrbDoneLineContent From(IslandDoneLine line) =>
        new(line.Mark == default ? DockedOrbDoneMark.Done : DockedOrbDoneMark.Note, line.Text, line.Brand);

    /// <summary>One write's verdict. A failed write gets no line.</summary>
    public static DockedOrbDoneLineContent? TaskDone(bool succeeded) =>
        succeeded ? new DockedOrbDoneLineContent(DockedOrbDoneMark.Done, "Done") : null;

    /// <summary>A plain note carrying <paramref name="text"/>.</summary>
    public static DockedOrbDoneLineContent Note(string text) => new(DockedOrbDoneMark.Note, text);
}
