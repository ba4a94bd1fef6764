using Cortex.App.Island;

namespace Cortex.App.Call;

/// <summary>
/// Where the pill draws, in window coordinates. The window's height is fixed and that is the point:
/// the bar springs out above it, and the window does not change size while it does.
/// </summary>
public static class DictationPillLayout
{
    public static readonly TimeSpan Step = TimeSpan.FromMilliseconds(60);

    public const double PillWidth = 56;

    public const double PillHeight = 16;

    /// <summary>Between two pills, the gap the spec is measured in.</summary>
    public const double Margin = 4;

    /// <summary>
    /// PillWidth plus Margin on each side: 56 + 4 + 4 = 64. Frame centres it, so on a display with
    /// MidX 960 the left edge is round(960 − 32) = 928.
    /// </summary>
    public const double WindowWidth = 64;

    /// <summary>
    /// PillHeight plus Margin above and below: 16 + 4 + 4 = 24. Frame puts the bottom AboveWorkArea
    /// up, so with MaxY 1040 the top is 1040 − 2 − 24 = 1014. Only the left edge is rounded.
    /// </summary>
    public const double WindowHeight = 24;

    /// <summary>
    /// The gap between the display's work area and the bottom of the pill, so it never touches an
    /// edge. Taskbars do not report here, so this is not about one.
    /// </summary>
    public const double AboveWorkArea = 2;

    /// <summary>
    /// For a one device-pixel border drawn at a display's scale, never thinner than
    /// <see cref="Edge"/>.
    /// </summary>
    public static double EdgeFor(double scale) => Math.Max(Edge, 1 / scale);

    /// <summary>
    /// The thinnest border drawn: half a logical pixel.
    /// </summary>
    public const double Edge = 0.5;

    /// <summary>
    /// With BarLeft starting at 11.5 and BarPitch 2, the last bar starts at 11.5 + 16 × 2 = 43.5
    /// and ends at 44.5. This centres the bars in PillWidth 56, so changing the count or pitch
    /// means moving the 11.5.
    /// </summary>
    public const int BarCount = 17;

    public const double BarWidth = 1;

    /// <summary>One bar, then the gap.</summary>
    public const double BarPitch = 2;

    /// <summary>
    /// The quietest a bar stands, which is what it rests at and what it always falls back to.
    /// </summary>
    public const double BarRest = 1.5;

    /// <summary>
    /// BarHeight writes 1.5 and 9.5 out rather than reading BarRest and BarPeak, so changing either
    /// constant means changing it too. For example, level 0.5 gives 1.5 + 4.75 = 6.25.
    /// </summary>
    public const double BarPeak = 11;

    public const double HandsFreeWidth = 64;

    public const double StopSize = 6;

    public const double StopRadius = 1.5;

    public const double StopInset = 5;

    public const double SpinnerSize = 8;

    public const double SpinnerStroke = 1.25;

    /// <summary>
    /// The inset on both sides plus the spinner fills the pill's height: 4 + 8 + 4 = 16.
    /// </summary>
    public const double SpinnerInset = 4;

    /// <summary>One trip around, in the spec. The arc's length has no duration of its own.</summary>
    public static readonly TimeSpan SpinnerTurn = TimeSpan.FromMilliseconds(900);

    /// <summary>
    /// One opacity cycle, eased, repeating. No spring: the spec's breath takes this long and sits
    /// where it is between.
    /// </summary>
    public static readonly TimeSpan Breath = TimeSpan.FromSeconds(1);

    public static readonly TimeSpan FadeOut = TimeSpan.FromMilliseconds(160);

    /// <summary>The frame at the window's own width and height.</summary>
    public static IslandRect Frame(IslandDisplay display) => Frame(display, WindowWidth, WindowHeight);

    /// <summary>
    /// Geometry takes its sizes as arguments, because the bar's height at rest is a spring's value
    /// rather than a constant and the window's width is decided where its own constants are. Fixed
    /// height from the top down, so the bar growing up is what it does.
    /// </summary>
    public static IslandRect Frame(IslandDisplay display, double width, double height) => new(
        Math.Round(display.Visible.MidX - (width / 2)),
        display.Visible.MaxY - AboveWorkArea - height,
        width,
        height);

    /// <summary>Started at 11.5 in the spec.</summary>
    public static double BarLeft(int index) => 11.5 + (index * BarPitch);

    /// <summary>
    /// What one bar asks for at a level: <see cref="BarRest"/> at silence, <see cref="BarPeak"/> at
    /// full.
    /// </summary>
    public static double BarHeight(double level) => 1.5 + (9.5 * Math.Clamp(level, 0, 1));
}
