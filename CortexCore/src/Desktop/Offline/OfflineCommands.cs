using System.Text;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Offline;

/// <summary>One spoken command the offline session knows: its id, the phrases that say it, the step it takes, and whether it asks first.</summary>
public sealed record OfflineCommand(string Id, IReadOnlyList<string> Phrases, FastIntent Intent, bool AsksFirst = false);

/// <summary>
/// The spoken commands that work without the cloud, and the rule that finds the one an utterance
/// says: the utterance's words, lower-cased and without punctuation, hold one of its phrases as
/// whole words.
/// </summary>
public sealed class OfflineCommands
{
    /// <summary>The commands every offline session hears.</summary>
    public static OfflineCommands Shared { get; } = new(
    [
        new OfflineCommand("copy", ["copy that", "copy this", "copy the text", "copy"], new CopyText()),
        new OfflineCommand("close_window", ["close this window", "close the window", "close window"], new ControlWindow(), AsksFirst: true),
    ]);

    public OfflineCommands(IReadOnlyList<OfflineCommand> commands) => Commands = commands;

    public IReadOnlyList<OfflineCommand> Commands { get; }

    /// <summary>The command <paramref name="heard"/> says; the longest matching phrase wins, null when none does.</summary>
    public OfflineCommand? Match(string heard)
    {
        var words = " " + Words(heard) + " ";
        return Commands
            .SelectMany(command => command.Phrases.Select(phrase => (command, phrase: Words(phrase))))
            .Where(pair => pair.phrase.Length > 0 && words.Contains(" " + pair.phrase + " ", StringComparison.Ordinal))
            .OrderByDescending(pair => pair.phrase.Length)
            .Select(pair => pair.command)
            .FirstOrDefault();
    }

    /// <summary>
    /// The step typed <paramref name="text"/> names directly, for a desktop on
    /// <paramref name="platform"/>: these commands act on Windows' desktop, so any other platform has
    /// none. Null when the text names no command.
    /// </summary>
    public FastIntent? DirectIntent(string text, string platform) =>
        platform == "windows" && Match(text) is { } command ? command.Intent : null;

    /// <summary>Lower-cased words separated by single spaces, punctuation dropped.</summary>
    public static string Words(string text)
    {
        var kept = new StringBuilder(text.Length);
        foreach (var c in text.ToLowerInvariant())
            kept.Append(char.IsLetterOrDigit(c) || c == '\'' ? c : ' ');
        return string.Join(' ', kept.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }
}
