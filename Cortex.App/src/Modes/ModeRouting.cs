namespace Cortex.App.Modes;

/// <summary>
/// Where a mode switch came from, and which surface the call it starts is shown on.
/// </summary>
public static class ModeRouting
{
    /// <summary>
    /// These values are compared as plain strings. IsMainWindowSource also matches the literals
    /// "home" and "modes_page", and ModesViewModel passes "modes_page". Changing a value changes
    /// where a call is shown.
    /// </summary>
    public const string OrbMenu = "orb_menu";
    public const string CallScreen = "call_screen";
    public const string IslandCall = "island";
    public const string TranslateExit = "translation_exit";
    public const string Wake = "wake_word";
    public const string FreshStart = "home_tile";

    /// <summary>Whether the switch came from a page of the main window.</summary>
    public static bool IsMainWindowSource(string source) =>
        source == "home" || source == FreshStart || source == "modes_page";

    /// <summary>Whether the switch starts a fresh call.</summary>
    public static bool StartsAfresh(string source) => source == FreshStart;

    /// <summary>
    /// The surface a call is shown on: where it already is, otherwise the main window
    /// for a switch made from it, and the panel for anything else.
    /// </summary>
    public static CallSurface For(string source, bool callInPanel, bool callInMainWindow)
    {
        // The panel wins over the main window, so a call already in the panel stays there even
        // when the switch came from a main-window page.
        if (callInPanel)
        {
            return CallSurface.Panel;
        }
        if (callInMainWindow || IsMainWindowSource(source))
        {
            return CallSurface.MainWindow;
        }
        return CallSurface.Panel;
    }
}
