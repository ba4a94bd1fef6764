/*
 * Names a part of the studio shell for a tour step to spotlight, by kind and optional page rather
 * than position. ToString writes it as lower-camel kind text with an optional lower-case page
 * after a colon, and Parse reads that form back case-insensitively, so manifest text and targets
 * convert both ways.
 */
using Cortex.App.Shell.Studio;

namespace Cortex.App.Shell.Studio.Tour;

/// <summary>
/// A spotlit region, described by what it is rather than where it is. The manifest says
/// <c>nav:voice</c>, and the shell maps that to its own coordinates; putting pixel numbers in
/// the manifest would mean re-authoring every step each time the header moved 2 px.
/// </summary>
public sealed record StudioTourTarget(StudioTourTargetKind Kind, StudioPage? Page = null)
{
    /// <summary>
    /// Kinds that exist once per page are built by these factories, which always fill in Page.
    /// </summary>
    public static StudioTourTarget Nav(StudioPage page) => new(StudioTourTargetKind.Nav, page);
    public static StudioTourTarget Header(StudioPage page) => new(StudioTourTargetKind.Header, page);
    public static StudioTourTarget HeaderAccessory(StudioPage page) => new(StudioTourTargetKind.HeaderAccessory, page);

    /// <summary>
    /// Kinds with a single instance in the shell are shared, page-less values; record equality
    /// still matches a Parse result with the same kind.
    /// </summary>
    public static readonly StudioTourTarget Rail = new(StudioTourTargetKind.Rail);
    public static readonly StudioTourTarget Lockup = new(StudioTourTargetKind.Lockup);
    public static readonly StudioTourTarget BylineBy = new(StudioTourTargetKind.BylineBy);
    public static readonly StudioTourTarget BylineLogo = new(StudioTourTargetKind.BylineLogo);
    public static readonly StudioTourTarget Account = new(StudioTourTargetKind.Account);
    public static readonly StudioTourTarget Hero = new(StudioTourTargetKind.Hero);
    public static readonly StudioTourTarget AppsCalendar = new(StudioTourTargetKind.AppsCalendar);
    public static readonly StudioTourTarget VoicePlay = new(StudioTourTargetKind.VoicePlay);
    public static readonly StudioTourTarget VoiceHearIt = new(StudioTourTargetKind.VoiceHearIt);
    public static readonly StudioTourTarget VoiceGrid = new(StudioTourTargetKind.VoiceGrid);
    public static readonly StudioTourTarget EverydayBriefing = new(StudioTourTargetKind.EverydayBriefing);

    /// <summary>
    /// Only the first letter of the kind is lowered, so HeaderAccessory with no page prints as
    /// "headerAccessory", while the page name is fully lowered.
    /// </summary>
    public override string ToString()
        => Page is { } page
            ? char.ToLowerInvariant(Kind.ToString()[0]) + Kind.ToString()[1..] + ":" + page.ToString().ToLowerInvariant()
            : char.ToLowerInvariant(Kind.ToString()[0]) + Kind.ToString()[1..];

    public static StudioTourTarget? Parse(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        // The split gives at most two pieces, so in "nav:a:b" the page text is "a:b".
        var bits = text.Trim().Split(':', 2);

        if (!Enum.TryParse(bits[0], ignoreCase: true, out StudioTourTargetKind kind))
        {
            return null;
        }

        // No colon means a page-less target.
        if (bits.Length == 1)
        {
            return new StudioTourTarget(kind);
        }

        // A page that doesn't parse makes the whole text fail, rather than giving a target without
        // a page.
        return Enum.TryParse(bits[1], ignoreCase: true, out StudioPage page)
            ? new StudioTourTarget(kind, page)
            : null;
    }
}
