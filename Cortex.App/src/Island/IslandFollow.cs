namespace Cortex.App.Island;

/// <summary>
/// Whether an open window is showing its end — the one decision that decides if an answer may still grow the window.
/// </summary>
/// <remarks>
/// While the view follows its end, content that grows keeps the window abreast; once the person has scrolled away,
/// new content is only flagged through <see cref="NewBelow"/>.
/// </remarks>
public sealed class IslandFollow
{
    /// <summary>
    /// What counts as "at the end": the scroll offset and the extent are rounded differently, so an exact compare
    /// would read a window at its end as scrolled away.
    /// </summary>
    public const double Slack = 4;

    /// <summary>The height of the fade along the top edge.</summary>
    public const double TopFade = 16;

    /// <summary>
    /// Starts at the end so a new window follows its first content.
    /// </summary>
    private bool _atBottom = true;
    private double _extent, _viewport;

    /// <summary>Content grew while the window had moved away from its end — showing it needs an affordance.</summary>
    public bool NewBelow { get; private set; }

    /// <summary>A pure measure of the same rule, for callers that check their scroller directly.</summary>
    public static bool AtBottom(double offset, double extent, double viewport) => offset >= extent - viewport - Slack;

    /// <summary>Whether the top edge should fade: the content overflows its viewport and is scrolled away from the top.</summary>
    public static bool FadesTop(double offset, double extent, double viewport) => extent > viewport + .5 && offset > Slack;

    /// <summary>The scroller moved: once the person is back at the end, the view follows it again.</summary>
    public void Scrolled(double offset)
    {
        // Uses the measures from the last Resized. Before any call both are zero, so any offset
        // from -4 up counts as the end.
        _atBottom = AtBottom(offset, _extent, _viewport);
        if (_atBottom) NewBelow = false;
    }

    /// <summary>
    /// Content and viewport measured (in the same units): whether the scroller should travel to the end.
    /// </summary>
    /// <remarks>
    /// While following the end, returns true. Off the end, growth is set aside behind <see cref="NewBelow"/>.
    /// Content that fits its viewport counts as being at the end.
    /// </remarks>
    public bool Resized(double extent, double viewport)
    {
        // The half-unit margin keeps re-measured, unchanged content from counting as growth.
        // Shrinking never counts as growth.
        var grew = extent > _extent + .5;
        (_extent, _viewport) = (extent, viewport);
        // Content that fits has nowhere to scroll, so following resumes and the flag clears.
        if (extent <= viewport + Slack) { _atBottom = true; NewBelow = false; return false; }

        if (_atBottom) return true;
        // The flag is never cleared here. Only reaching the end, content that fits, or Latest
        // clears it.
        if (grew) NewBelow = true;
        return false;
    }

    /// <summary>"Latest" → the window is at its end and follows it again.</summary>
    public void Latest() { _atBottom = true; NewBelow = false; }
}
