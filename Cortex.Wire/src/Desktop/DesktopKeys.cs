/*
 * Per-platform tables of permitted key chords, submit chords, per-app conversation switch chords
 * and modifier aliases, plus helpers that normalize a typed chord and check or translate it
 * against those tables. Every check first lowercases, trims and alias-maps the chord, then does an
 * exact string match, so the order of parts matters.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Cortex.Wire.Desktop;

public sealed record DesktopKeyTable
{
    public required IReadOnlyList<string> Allowed { get; init; }

    public required IReadOnlyList<string> Submit { get; init; }

    public required IReadOnlyDictionary<string, string> ConversationSwitchers { get; init; }

    public required IReadOnlyDictionary<string, string> ModifierAliases { get; init; }
}

public static class DesktopKeys
{
    /// <summary>
    /// Keys all three platform tables allow; each table copies these into its Allowed list ahead of
    /// its own modifier chords.
    /// </summary>
    public static readonly IReadOnlyList<string> Shared = new ReadOnlyCollection<string>(
    [
        "return",
        "enter",
        "tab",
        "escape",
        "space",
        "delete",
        "up",
        "down",
        "left",
        "right",
        "shift+return",
        "shift+tab"
    ]);

    /// <summary>
    /// Mac uses cmd where Windows and Linux use ctrl; apart from that modifier and the command or
    /// control alias, the three tables hold the same entries.
    /// </summary>
    public static readonly DesktopKeyTable Mac = new()
    {
        Allowed = [.. Shared, "cmd+k", "cmd+f", "cmd+a", "cmd+c", "cmd+v", "cmd+n", "cmd+return", "cmd+shift+k", "cmd+down", "cmd+up"],
        Submit = new ReadOnlyCollection<string>(["return", "enter", "cmd+return"]),
        ConversationSwitchers = new Dictionary<string, string>
        {
            ["Slack"] = "cmd+k",
            ["Discord"] = "cmd+k",
            ["Linear"] = "cmd+k"
        },
        ModifierAliases = new Dictionary<string, string>
        {
            ["command"] = "cmd",
            ["esc"] = "escape"
        }
    };

    public static readonly DesktopKeyTable Windows = new()
    {
        Allowed = [.. Shared, "ctrl+k", "ctrl+f", "ctrl+a", "ctrl+c", "ctrl+v", "ctrl+n", "ctrl+return", "ctrl+shift+k", "ctrl+down", "ctrl+up"],
        Submit = new ReadOnlyCollection<string>(["return", "enter", "ctrl+return"]),
        ConversationSwitchers = new Dictionary<string, string>
        {
            ["Slack"] = "ctrl+k",
            ["Discord"] = "ctrl+k",
            ["Linear"] = "ctrl+k"
        },
        ModifierAliases = new Dictionary<string, string>
        {
            ["control"] = "ctrl",
            ["esc"] = "escape"
        }
    };

    public static readonly DesktopKeyTable Linux = new()
    {
        Allowed = [.. Shared, "ctrl+k", "ctrl+f", "ctrl+a", "ctrl+c", "ctrl+v", "ctrl+n", "ctrl+return", "ctrl+shift+k", "ctrl+down", "ctrl+up"],
        Submit = new ReadOnlyCollection<string>(["return", "enter", "ctrl+return"]),
        ConversationSwitchers = new Dictionary<string, string>
        {
            ["Slack"] = "ctrl+k",
            ["Discord"] = "ctrl+k",
            ["Linear"] = "ctrl+k"
        },
        ModifierAliases = new Dictionary<string, string>
        {
            ["control"] = "ctrl",
            ["esc"] = "escape"
        }
    };

    /// <summary>
    /// Any platform other than Mac or Linux, including an unlisted enum value, falls back to the
    /// Windows table.
    /// </summary>
    public static DesktopKeyTable For(DesktopPlatform platform) => platform switch
    {
        DesktopPlatform.Mac => Mac,
        DesktopPlatform.Linux => Linux,
        _ => Windows
    };

    private static string PrimaryModifier(DesktopPlatform platform)
        => platform == DesktopPlatform.Mac ? "cmd" : "ctrl";

    /// <summary>
    /// Lowercases, splits on plus, trims, drops empty parts and maps aliases one part at a time
    /// without reordering; on Mac " Command + Shift+K " becomes "cmd+shift+k", and "esc++" becomes
    /// "escape".
    /// </summary>
    public static string NormalizeChord(string raw, DesktopPlatform platform)
    {
        var aliases = For(platform).ModifierAliases;
        IEnumerable<string> parts = raw.ToLowerInvariant()
            .Split('+')
            .Select(part => part.Trim())
            .Where(part => part.Length > 0)
            .Select(part => aliases.GetValueOrDefault(part, part));
        return string.Join('+', parts);
    }

    /// <summary>
    /// Exact membership test, so "shift+cmd+k" is rejected on Mac even though "cmd+shift+k" is
    /// allowed.
    /// </summary>
    public static bool IsAllowedChord(string raw, DesktopPlatform platform)
        => For(platform).Allowed.Contains(NormalizeChord(raw, platform));

    public static bool IsSubmitChord(string raw, DesktopPlatform platform)
        => For(platform).Submit.Contains(NormalizeChord(raw, platform));

    /// <summary>
    /// Normalizes with the source platform's aliases, then swaps only the primary modifier; Mac
    /// "Command+K" to Windows gives "ctrl+k". Other parts pass through unchanged, and the result is
    /// not checked against the target's Allowed list.
    /// </summary>
    public static string TranslateChord(string raw, DesktopPlatform from, DesktopPlatform to)
    {
        var normalized = NormalizeChord(raw, from);
        if (from == to) return normalized;
        var source = PrimaryModifier(from);
        var target = PrimaryModifier(to);
        return string.Join('+', normalized.Split('+').Select(part => part == source ? target : part));
    }
}
