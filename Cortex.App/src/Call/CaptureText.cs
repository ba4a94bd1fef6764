using System.Linq;
using System.Collections.Generic;
using Cortex.Core.Appearance.Status;
using Cortex.Core.Desktop.Capture;

namespace Cortex.App.Call;

/// <summary>
/// Words for the capture line: where dictation is typing, or why it is
/// paused. Pure so the tests pin the words.
/// </summary>
public static class CaptureText
{
    public const string Waiting = "Waiting for a text field";
    public const string WaitingForPrompt = "Waiting for a terminal prompt";
    public const string AdminTerminal = "Can't type into an admin terminal";
    public const string Stop = "Stop";
    public const string StopA11y = "Stop dictating";

    /// <summary>Friendly names for the executables dictation most often types into.</summary>
    private static readonly Dictionary<string, string> AppNames = new(System.StringComparer.OrdinalIgnoreCase)
    {
        ["WindowsTerminal"] = "Windows Terminal",
        ["msedge"] = "Edge", ["chrome"] = "Chrome", ["firefox"] = "Firefox",
        ["WINWORD"] = "Word", ["EXCEL"] = "Excel", ["POWERPNT"] = "PowerPoint",
        ["OUTLOOK"] = "Outlook", ["olk"] = "Outlook",
        ["ms-teams"] = "Teams", ["Code"] = "VS Code", ["notepad"] = "Notepad",
    };

    /// <summary>
    /// The line for a capture: where it is dictating into, or why it is paused.
    /// Null when there is no capture.
    /// </summary>
    public static string Line(CaptureIndicator capture) => capture switch
    {
        null => null,
        { Paused: false } => StatusWords.DictatingInto(AppName(capture.App)),
        { Why: "terminal_elevated" } => AdminTerminal,
        { Why: "terminal_program" } => WaitingForPrompt,
        _ => Waiting,
    };

    /// <summary>
    /// The three paused lines are told apart from a dictating line by value, so Mode and Place
    /// depend on these constants never equalling a dictating line.
    /// </summary>
    public static bool IsPaused(string line) => line == Waiting || line == WaitingForPrompt || line == AdminTerminal;

    /// <summary>"Dictating" while it types, or the paused line itself.</summary>
    public static string Mode(string line) => !IsPaused(line) ? "Dictating" : line;

    /// <summary>What follows "Dictating" in a dictating line; null for anything else.</summary>
    public static string Place(string line)
    {
        // Ordinal, so only an exact "Dictating" prefix counts; a bare "Dictating" with nothing
        // after it gives null.
        if (line is null || IsPaused(line) || !line.StartsWith("Dictating", System.StringComparison.Ordinal) || line.Length <= "Dictating".Length)
            return null;
        // The remainder is returned as it stands, leading space included.
        return line.Substring("Dictating".Length);
    }

    /// <summary>
    /// Programs keep their own name. Names with no table entry fall out as the
    /// exe's own spelling, with the first letter turned upper case when the
    /// name has no capitals of its own.
    /// </summary>
    public static string AppName(string app)
    {
        // The lookup ignores case, so "Chrome" and "chrome" both give "Chrome".
        if (AppNames.TryGetValue(app, out var name)) return name;
        // Non-letters don't block the capital: "obs64" becomes "Obs64". "PowerShell" already has
        // capitals and is kept as is. An empty name comes back empty.
        return app.Length > 0 && app.All(c => !char.IsLetter(c) || char.IsLower(c))
            ? char.ToUpperInvariant(app[0]) + app[1..]
            : app;
    }
}
