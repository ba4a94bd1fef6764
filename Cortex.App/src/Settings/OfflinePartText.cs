using Cortex.App.Shared;

namespace Cortex.App.Settings;

/// <summary>
/// Words and marks shared by the parts that run on this PC (speech server, voice runtime, model,
/// vision): the status glyph, the starting line and why a start failed.
/// </summary>
public static class OfflinePartText
{
    /// <summary>Ready gets a check, a warning the warning sign, anything else the waiting clock.</summary>
    public static string Glyph(Tone tone) => tone switch
    {
        Tone.Success => "\uE930",
        Tone.Warning or Tone.Destructive => "\uE7BA",
        _ => "\uE823",
    };

    /// <summary>For example "Starting… 12s" twelve seconds after the start began.</summary>
    public static string Starting(DateTimeOffset since, DateTimeOffset now)
    {
        var seconds = (int)Math.Max(0, (now - since).TotalSeconds);
        return $"Starting… {seconds}s";
    }

    /// <summary>With the part's own last words when they say anything; without them otherwise.</summary>
    public static string CouldNotStart(string? said) =>
        PlainReason(said) is { } plain ? $"Couldn't start: {plain}" : "Couldn't start";

    /// <summary>
    /// The last non-blank line a part wrote, without a leading "error:" and a closing period; null
    /// when it wrote nothing.
    /// </summary>
    public static string? PlainReason(string? said)
    {
        var line = said?
            .Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .LastOrDefault();
        if (string.IsNullOrEmpty(line)) return null;
        if (line.StartsWith("error:", StringComparison.OrdinalIgnoreCase)) line = line[6..].Trim();
        line = line.TrimEnd('.');
        return line.Length == 0 ? null : line;
    }
}
