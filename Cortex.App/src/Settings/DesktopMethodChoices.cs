using System.Collections.Generic;
using Cortex.Core.Desktop.Method;

namespace Cortex.App.Settings;

/// <summary>
/// Which methods this computer has, for the methods menu.
/// </summary>
public sealed record DesktopMethodSupport(
    bool IndexByDefault,
    bool ElementIndex = true,
    string? Unavailable = null);

/// <summary>One row in the methods menu.</summary>
public sealed record DesktopMethodChoice(DesktopMethod Method, string Title, string Detail);

/// <summary>The methods and how they're described, in one place for the menu and for anything that prints the settings.</summary>
public static class DesktopMethodChoices
{
    /// <summary>
    /// Claude vision first, then Automatic and the other methods; the element index's two only where it runs.
    /// </summary>
    public static IReadOnlyList<DesktopMethodChoice> Offered(DesktopMethodSupport support) =>
    [
        Of(DesktopMethod.ClaudeVision, support),
        Of(DesktopMethod.Auto, support),
        .. support.ElementIndex
            ? new[]
            {
                Of(DesktopMethod.ElementIndex, support),
                Of(DesktopMethod.ElementIndexObserved, support),
            }
            : [],
        Of(DesktopMethod.Classic, support),
        Of(DesktopMethod.Vision, support),
    ];

    /// <summary>
    /// Any method not named in the switch, Auto included, falls to the default arm. That arm always
    /// returns a DesktopMethod.Auto row, whose detail follows support.IndexByDefault. The titles
    /// and details repeat DesktopControlText's wording as literals. Offered lists ClaudeVision,
    /// then Auto, then the two element-index rows only when support.ElementIndex is set, then
    /// Classic and Vision.
    /// </summary>
    public static DesktopMethodChoice Of(DesktopMethod method, DesktopMethodSupport support) => method switch
    {
        DesktopMethod.ElementIndex => new(method, "Element index",
            "Reads the app's accessibility tree: about 0.3 s, 100% on our tests. Can't see painted controls."),

        DesktopMethod.ElementIndexObserved => new(method, "Element index + live observer",
            "Keeps the front window mapped. Faster presses, a little idle CPU."),

        DesktopMethod.Classic => new(method, "Classic",
            "The original search. Slower; try it if an app misbehaves."),

        DesktopMethod.Vision => new(method, "Vision (UI-TARS, local)",
            "Runs UI-TARS on this computer, offline: about 30 s a step, 59-71% on integrated graphics."),

        DesktopMethod.ClaudeVision => new(method, "Claude vision (recommended)",
            "Finds every press in a screenshot: about 1 s, 96% on our tests. Uses the element index offline."),

        _ => new(DesktopMethod.Auto, "Automatic", DesktopControlText.MethodAutoDetail(support.IndexByDefault)),
    };
}
