using System;
using System.Collections.Generic;

namespace Cortex.App.Modes.Tour;

/// A reaction, made as the person does the thing the step wanted them to do. `Line` is kept
/// short; `Action` lets the speaker do something at the same moment, and `ActionLabel` is the
/// same reserve-the-layout idea as `ModeTourStep.ActionLabel`, for a reaction that offers one.
public sealed record ModeTourReaction(string Line, ModeTourAction Action = ModeTourAction.None, string? ActionLabel = null);

/// One stretch of what the companion says, read on its own. `IsKey` marks the key the person is
/// to press, so that both the written tour and the spoken one mark it the same way.
public sealed record ModeTourTextPart(string Text, bool IsKey);

/// Something to say when the person has not managed the step's `Waits` after a while.
public sealed record ModeTourNudge(TimeSpan After, string Line);

/// One of the answers a step offers the person: `Label` is the short answer, `Tour` is the tour
/// taken if this answer is taken.
public sealed record ModeTourChoice(string Label, ModeTour Tour)
{
    /// A second line that says what the answer means.
    public string? Detail { get; init; }

    /// What this branch can show beside it.
    public ModeTourPreview Preview { get; init; }
}

/// One stage of a tour: what is said, what the person is asked to do, and the gesture, if any,
/// that points at where.
public sealed record ModeTourStep(
    string Line,
    IReadOnlyList<ModeTourEvent> Waits)
{
    /// <summary>
    /// Declaring Waits by hand replaces the property the record would otherwise generate for the
    /// Waits parameter. The initializer is what stores the constructor argument, so without it
    /// Waits would stay null whatever was passed. It stays init-only, so a `with` expression can
    /// still give a copy of the step different Waits. Record equality compares this list, and the
    /// other list and dictionary properties, by reference and not by their contents. So two steps
    /// built from separate lists holding the same events are not equal.
    /// </summary>
    public IReadOnlyList<ModeTourEvent> Waits { get; init; } = Waits;

    /// When the speech above, or part of it, should differ from how the step is shown - most
    /// often because that part is spoken rather than written.
    ///   *...*       -> a key, drawn as a key in the displayed text
    ///   |spoken|    -> how that part is said aloud, in place of its written form
    public string? Say { get; init; }

    /// Further lines of speech, one sentence at a time, for a step that does not fit in one
    /// bubble. A step that fits in one bubble leaves it empty.
    public IReadOnlyList<string> Says { get; init; } = Array.Empty<string>();

    /// Where the pointing gesture lands.
    public ModeTourTarget Target { get; init; }

    /// Something the companion does, at the same moment the gesture lands - opening a menu,
    /// say, rather than only pointing at it.
    public ModeTourAction Action { get; init; }

    /// The caption for `Action`, or absent for an action with no label.
    public string? ActionLabel { get; init; }

    /// Done when `Waits` is reached.
    public ModeTourAction OnArrival { get; init; }

    /// What to say when one of `Waits` is reached. A step with no reaction moves on as before.
    public IReadOnlyDictionary<ModeTourEvent, ModeTourReaction> Reactions { get; init; } = new Dictionary<ModeTourEvent, ModeTourReaction>();

    /// What to say after a while, if `Waits` has not been reached, instead of staying silent.
    public IReadOnlyList<ModeTourNudge> Nudges { get; init; } = Array.Empty<ModeTourNudge>();

    /// How long the step is shown at least, once `Waits` is met.
    public TimeSpan ShownAtLeast { get; init; }

    /// How long after `Waits` is met the step is held before the tour proceeds, so what is said
    /// is not cut off mid-sentence.
    public TimeSpan HeldAfterMet { get; init; }

    /// What to say when `Waits` had already been met before this step was reached. Null says
    /// nothing.
    public string? MetLine { get; init; }

    /// The label for taking the step forward by hand, once `Waits` has been met. A step whose
    /// `Waits` can move the tour on by itself writes nothing here.
    public string? NextLabel { get; init; }

    /// Taken when the person skips the tour at this step.
    public ModeTourAction OnSkip { get; init; }

    /// What must already have happened, from an earlier step, before this one's speech is
    /// worth giving.
    public IReadOnlyList<ModeTourEvent> Needs { get; init; } = Array.Empty<ModeTourEvent>();

    /// Answers offered at this step; each one's `Tour` is what the tour becomes if that answer
    /// is taken.
    public IReadOnlyList<ModeTourChoice> Choices { get; init; } = Array.Empty<ModeTourChoice>();

    /// Events that, once met earlier, count as this step already having been satisfied.
    public IReadOnlyList<ModeTourEvent> MetEarlier { get; init; } = Array.Empty<ModeTourEvent>();
}
