using Cortex.Core.Models;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// One guided tour: a short walk-through of a mode's features.
/// Done is shown once the last step is behind the user.
/// </summary>
public sealed record ModeTour(
    string Id,
    CortexMode Mode,
    string Name,
    IReadOnlyList<ModeTourStep> Steps,
    string Done)
{
    /// When set, a live answer card landing ends the tour of its own accord: once an
    /// answer is showing, "now ask something." stops being an instruction to wait on and
    /// becomes an offer the user declines by ignoring it.
    public bool EndsWhenCardGoes { get; init; }

    /// <summary>The control the Done line points at, when there is one.</summary>
    public ModeTourTarget? DoneTarget { get; init; }

    /// <summary>
    /// The line shown when the last stop was skipped because this build does not have it.
    /// Done is for a tour that actually ran — it would read as a lie on a skip.
    /// </summary>
    public string DoneSkipped { get; init; }

    /// <summary>The pill at the bottom of the tour window.</summary>
    public string Pill { get; init; }
}
