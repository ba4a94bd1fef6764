namespace Cortex.App.Island;

/// <summary>
/// The work ring around the docked orb: a spinning ring while work is underway, a still one
/// when motion is reduced, and none when idle or waiting on the person.
/// </summary>
public static class DockedOrbWork
{
    /// <summary>How much work the desk is answering: nothing, spinning, or standing still.</summary>
    public enum Ring
    {
        /// <summary>No work is underway; the ring is hidden.</summary>
        None,

        /// <summary>Work is underway and the animation is allowed; the quarter ring spins.</summary>
        Turning,

        /// <summary>Work is underway but the animation is off; the same arc stands still, calm and unmistakable.</summary>
        Still,

        Attention = Turning
    }

    /// <summary>
    /// The ring for the docked orb's face: busy is the desk working or waiting, waiting on the
    /// person hides the ring, and the system's reduce-motion preference stills it.
    /// </summary>
    public static Ring RingFor(bool busy, bool awaitingPerson, bool reduceMotion) =>
        !busy || awaitingPerson ? Ring.None : reduceMotion ? Ring.Still : Ring.Turning;

    /// <summary>
    /// The ring for a docked orb showing <paramref name="glyph"/>: busy is what the orb draws
    /// as working or waiting, and waiting is the one that is also waiting on the person, so
    /// it never rotates.
    /// </summary>
    public static Ring RingFor(IslandGlyphState glyph, bool reduceMotion) =>
        RingFor(glyph is IslandGlyphState.Working or IslandGlyphState.Waiting, glyph is IslandGlyphState.Waiting, reduceMotion);
}
