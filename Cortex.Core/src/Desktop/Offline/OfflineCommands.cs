using System.Text;
using System.Text.RegularExpressions;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Offline;

/// <summary>One spoken command the offline session knows: its id, the phrases that say it, the step it takes, and whether it asks first.</summary>
public sealed record OfflineCommand(string Id, IReadOnlyList<string> Phrases, FastIntent Intent, bool AsksFirst = false);

/// <summary>
/// The spoken commands that work without the cloud, and the rule that finds the one an utterance
/// says: the utterance's words, lower-cased and without punctuation, hold one of its phrases as
/// whole words. A phrase with a '*' opens the utterance, and its '*' stands for the name of the
/// app the step is for.
/// </summary>
public sealed class OfflineCommands
{
    /// <summary>The commands every offline session hears.</summary>
    public static OfflineCommands Shared { get; } = new(
    [
        new OfflineCommand("copy", ["copy that", "copy this", "copy the text", "copy"], new CopyText()),
        new OfflineCommand("close_window", ["close this window", "close the window", "close window"], new ControlWindow(), AsksFirst: true),
        new OfflineCommand("app.open", ["open *"], new OpenApp("")),
        new OfflineCommand("window.app_left", ["snap * to the left"], new SnapWindow("", Left: true)),
        new OfflineCommand("window.app_right", ["snap * to the right"], new SnapWindow("", Left: false)),
    ]);

    public OfflineCommands(IReadOnlyList<OfflineCommand> commands) => Commands = commands;

    public IReadOnlyList<OfflineCommand> Commands { get; }

    /// <summary>
    /// The command <paramref name="heard"/> says, its step for the app it names; the longest matching
    /// phrase wins, null when none does.
    /// </summary>
    public OfflineCommand? Match(string heard)
    {
        var words = " " + Words(heard) + " ";
        var found = Commands
            .SelectMany(command => command.Phrases.Select(phrase => (command, phrase, app: Named(words, phrase))))
            .Where(pair => pair.app is not null)
            .OrderByDescending(pair => Words(pair.phrase).Length)
            .FirstOrDefault();
        if (found.app is not { Length: > 0 } app) return found.command;
        return found.command with
        {
            Intent = found.command.Intent switch
            {
                OpenApp open => open with { App = app },
                SnapWindow snap => snap with { App = app },
                var intent => intent,
            },
        };
    }

    /// <summary>
    /// The command <paramref name="heard"/> says, null when it names an app <paramref name="knows"/>
    /// does not know (a null <paramref name="knows"/> knows every app).
    /// </summary>
    public OfflineCommand? Match(string heard, Func<string, bool>? knows) =>
        Match(heard) is { } command && (knows is null || command.Intent switch
        {
            OpenApp open => knows(open.App),
            SnapWindow snap => knows(snap.App),
            _ => true,
        }) ? command : null;

    /// <summary>
    /// Null when <paramref name="phrase"/> is not in <paramref name="words"/>; else the words its '*'
    /// stands for, or "" for a phrase without one.
    /// </summary>
    static string? Named(string words, string phrase)
    {
        var parts = phrase.Split('*').Select(Words).ToArray();
        if (parts.Length == 1)
            return parts[0].Length > 0 && words.Contains(" " + parts[0] + " ", StringComparison.Ordinal) ? "" : null;
        var named = Regex.Match(words, "^ " + Regex.Escape(parts[0]) + " (.+?) " + (parts[1].Length > 0 ? Regex.Escape(parts[1]) + " " : "$"));
        return named.Success ? named.Groups[1].Value : null;
    }

    /// <summary>The apps typed text may name a step for: none until the program hands over its catalogue.</summary>
    public Func<string, bool> Knows { get; set; } = _ => false;

    /// <summary>
    /// The step typed <paramref name="text"/> names directly, for a desktop on
    /// <paramref name="platform"/>: these commands act on Windows' desktop, so any other platform has
    /// none. Null when the text names no command, or an app <see cref="Knows"/> does not know.
    /// </summary>
    public FastIntent? DirectIntent(string text, string platform) =>
        platform == "windows" && Match(text, Knows) is { } command ? command.Intent : null;

    /// <summary>Lower-cased words separated by single spaces, punctuation dropped.</summary>
    public static string Words(string text)
    {
        var kept = new StringBuilder(text.Length);
        foreach (var c in text.ToLowerInvariant())
            kept.Append(char.IsLetterOrDigit(c) || c == '\'' ? c : ' ');
        return string.Join(' ', kept.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }
}
