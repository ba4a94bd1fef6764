namespace Cortex.App.Island;

/// <summary>
/// The window's heights while a command is open — one source for the call, the meeting and the idle control surface.
/// </summary>
public static class IslandOpenBody
{
    /// <summary>The most a command's reply or transcript may grow the open panel before it scrolls instead.</summary>
    public const double BelowRowMax = 216;

    /// <summary>
    /// These are spacings in the same units as BelowRowMax. CallScroll's body is 162, or 118 while
    /// composing (less Composer plus Gap, 44). MeetingScroll takes a further TitleLine plus Gap,
    /// 30, giving 132 or 88. For Depth with bar 60, measured 300 and full 250, the body caps at 216
    /// and the total of 276 caps at 250.
    /// </summary>
    public const double Side = 20, Above = 8, Below = 16, TitleLine = 22, Gap = 8, Composer = 36, Control = 30, Chrome = 24;

    /// <summary>The larger reply cap while a meeting's answers are on, before they scroll within their own frame.</summary>
    public const double MeetingBelowRowMax = 360;

    /// <summary>An awaited answer's card, sized to its two lines.</summary>
    public const double AskCard = 132;

    /// <summary>The visible height of the small window's answers frame.</summary>
    public const double ModesScroll = 192;

    /// <summary>
    /// A window's height while an answer is open: the measured body capped at the design maximum, and the whole
    /// capped at the full height, so a long body still scrolls inside the glass.
    /// </summary>
    public static double Depth(double bar, double measured, double full, double most = BelowRowMax) =>
        Math.Min(full, bar + Math.Min(measured, most));

    /// <summary>
    /// The scrollable body's visible height while a command is open, less the composer (with its gap) while one
    /// holds the field.
    /// </summary>
    public static double CallScroll(bool composing) => 162 - (composing ? Composer + Gap : 0);

    /// <summary>The transcript's visible height at the meeting window's default frame, one title line and gap less than a call's.</summary>
    public static double MeetingScroll(bool composing) => CallScroll(composing) - TitleLine - Gap;
}
