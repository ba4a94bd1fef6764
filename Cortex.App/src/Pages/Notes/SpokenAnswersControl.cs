using Cortex.App.Call;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// The meeting's spoken-answers switch, as one value every surface renders, so the
/// wording is kept in one place.
///
/// The title is the goal the switch names and never changes; every facet that moves with
/// the state is derived here from it.
/// </summary>
public sealed record SpokenAnswersControl(
    bool On,
    SpokenAnswersHold Hold = SpokenAnswersHold.None)
{
    /// <summary>True when the preference is on but held for a reason that is neither choice.</summary>
    public bool Held => On && Hold != SpokenAnswersHold.None;

    /// <summary>The goal the switch names.</summary>
    public string Name => "Spoken answers";

    /// <summary>
    /// The state alone, where the goal stands apart on its own line.
    /// </summary>
    public string StateText => CallControlRow.SoundValue(!On);

    /// <summary>
    /// What the control does, and how it stands now, in one sentence for a native tooltip.
    /// </summary>
    public string Tip => Detail is { } reason ? reason : On ? "Spoken answers: on" : "Spoken answers: off";

    /// <summary>
    /// Where a press takes it.
    /// </summary>
    public string Press => On ? "Turn off spoken answers" : "Turn on spoken answers";

    /// <summary>
    /// What is keeping it off when the listener did not choose that, or
    /// <see langword="null"/> when nothing is held up.
    /// </summary>
    public string? Detail => !Held
        ? null
        : Hold == SpokenAnswersHold.NeedsInternet
            ? "Spoken answers need the internet"
            : "Answers are text for now: the assistant's voice can't be kept out of this recording.";
}
