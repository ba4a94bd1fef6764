namespace Cortex.App.Island;

/// <summary>
/// The sizes the docked assistant moves between. The geometry lives here,
/// where nothing draws: the view and a headless export must fold the same
/// pixels, and the machine running the export must not have to copy them.
/// Widths are WPF's DIPs; divide by 1.25 into CSS layout pixels.
/// </summary>
public static class DockedOrbCardSize
{
    /// <summary>The control row's share of every card: wake, mic, voice, end.</summary>
    public const double ControlRow = 32;

    /// <summary>The merged surface's full call; no side pane.</summary>
    public static readonly IslandSize FullCall = new(400, 640);

    /// <summary>
    /// A wider column once beside the panel. Parked with the Meeting work:
    /// the home session carries no participant list.
    /// </summary>
    public const double ParticipantsWidth = 400;

    /// <summary>Meeting participant column - closed by default.</summary>
    public const bool ShowsParticipants = false;

    /// <summary>How much one answer's list may spend before it scrolls.</summary>
    public const double ClipBody = 440;

    /// <summary>Side strip beside the panel = answer viewport width.</summary>
    public const double ClipWidth = 720;

    /// <summary>Least room the strip needs beside the panel; below this it is not shown.</summary>
    public const double ClipFloor = 320;

    /// <summary>
    /// One card's size for what it holds. Full call re-fits now and then:
    /// minimize, restore, and display change bring the tallest the current
    /// screen still allows.
    /// </summary>
    public static IslandSize For(IslandPanelContent content, bool full, double measured, double boundsHeight, DockedOrbTuning tuning, bool footer = false, bool participants = false, double pane = 0)
    {
        if (content == IslandPanelContent.Modes)          // modes write their own size
        {
            // The default size tells the caller to use the size that modes set themselves.
            return default;
        }
        if (full)                                         // the merged full call
        {
            return FullCallIn(boundsHeight, tuning);
        }
        if (participants || pane > 0)
        {
            if (content == IslandPanelContent.Meeting)
            {
                // A positive pane replaces the participant width. With participants or a pane, any
                // content other than Meeting falls through to the ordinary card.
                return new(ClipBody + (pane > 0 ? pane : ParticipantsWidth), ControlRow + MeetingBody(boundsHeight, tuning, footer, pane) + (footer ? Footer(tuning) : 0));
            }
        }
        // The ordinary card: no participant column, no pane.
        double most = content == IslandPanelContent.Meeting ? MeetingMost(boundsHeight, tuning, footer) : IslandOpenBody.BelowRowMax;
        // Non-meeting bodies stop at 216, so a measured 300 gives 440 by 248. A negative
        // measurement counts as 0, and the footer is added only to a meeting.
        return new(ClipBody, ControlRow + Math.Clamp(measured, 0, most) + (footer && content == IslandPanelContent.Meeting ? Footer(tuning) : 0));
    }

    /// <summary>The transcript footer's height, awareness strip included.</summary>
    public static double Footer(DockedOrbTuning tuning) => tuning.LiveSize + 2 * tuning.DockInset;

    /// <summary>The most body height a full call may grow to; below it the list scrolls.</summary>
    public static double MeetingMost(double boundsHeight, DockedOrbTuning tuning, bool footer = false) =>
        FullCallIn(boundsHeight, tuning).Height - ControlRow - (footer ? Footer(tuning) : 0);

    /// <summary>The full call's body height within its fit, a pane beside it no taller.</summary>
    public static double MeetingBody(double boundsHeight, DockedOrbTuning tuning, bool footer, double pane) =>
        pane > 0 ? Math.Min(ClipBody, MeetingMost(boundsHeight, tuning, footer)) : MeetingMost(boundsHeight, tuning, footer);

    /// <summary>Whether the window is wide enough for a participant column beside the panel.</summary>
    public static bool FitsParticipants(double boundsWidth, DockedOrbTuning tuning) =>
        boundsWidth <= 0 || boundsWidth - 2 * tuning.EdgeInset >= ParticipantsWidth + ClipBody;

    /// <summary>The width an answer strip may spend: the comfortable width, but never off-screen; 0 then.</summary>
    public static double ClipFits(double boundsWidth, DockedOrbTuning tuning)
    {
        if (boundsWidth <= 0)
        {
            // Bounds of zero or less mean unknown, so the strip keeps its comfortable width.
            return ClipWidth;
        }
        double room = boundsWidth - 2 * tuning.EdgeInset - ClipBody;
        // With an edge inset of 16, a width of 1200 leaves 728, capped to 720. A width of 1000
        // leaves 528. A width of 780 leaves 308, below the floor, so 0.
        return room >= ClipFloor ? Math.Min(ClipWidth, room) : 0;
    }

    /// <summary>The full call's size in a window this tall: as tall as bounds allow.</summary>
    public static IslandSize FullCallIn(double boundsHeight, DockedOrbTuning tuning)
    {
        double fit = boundsHeight - 2 * tuning.EdgeInset;
        IslandSize target = FullCall;
        // Unknown or too-small bounds keep 640. A height of 600 with an inset of 16 gives 568.
        target.Height = fit > 0 ? Math.Min(FullCall.Height, fit) : FullCall.Height;
        return target;
    }
}
