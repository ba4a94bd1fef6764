/*
 * Keeps one browser game as numbered HTML files in the games folder and turns each request into
 * the next version. The newest version goes back to the local model as its own earlier answer,
 * together with the request. The first html block in the reply is saved under the next number and
 * shown in the host's preview. A request containing the word "undo" deletes the newest file and
 * shows the one before it. Requests run one at a time, each finished turn is raised on GameTurned,
 * and the version list is re-read from disk every time, so the files are the game's only record.
 */
using System.Diagnostics;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;

namespace Cortex.App.Coding;

/// <summary>
/// Offline coding: a one-page game written by a model on this PC, kept as numbered versions in
/// the projects folder and shown through the host's preview.
/// </summary>
public sealed partial class OfflineCoding : IOfflineCoder, IAsyncDisposable
{
    /// <summary>
    /// Sent as the system message on every turn and also by WarmGames, so the text the server
    /// caches is the same text each turn starts with.
    /// </summary>
    const string Instructions =
        "You write small browser games. Answer with one complete HTML page in a ```html block: " +
        "inline CSS and JavaScript, no outside files, a <title>. Keep everything that was not asked to change.";

    readonly OfflineCodingPaths paths;
    readonly LlamaServer warmServer;
    readonly ILocalModelEngine engine;
    readonly ICodingHost host;
    readonly Action<string> log;
    /// <summary>
    /// Lets one turn run at a time; AskAsync waits on it, and DisposeAsync disposes it.
    /// </summary>
    readonly SemaphoreSlim line = new(1, 1);
    /// <summary>
    /// The last page handed to the host, kept so CloseGames can close it; null until something has
    /// been shown.
    /// </summary>
    CodingPreview? preview;
    /// <summary>
    /// Turned on by TurnToGames and by every turn, and off by ClearGames; HasGame needs it as well
    /// as at least one file.
    /// </summary>
    bool games;

    public OfflineCoding(OfflineCodingPaths paths, LlamaServer warmServer, ILocalModelEngine engine, ICodingHost host,
        Action<string> log)
    {
        this.paths = paths;
        this.warmServer = warmServer;
        this.engine = engine;
        this.host = host;
        this.log = log;
    }

    /// <summary>A turn finished, whatever came of it.</summary>
    public event Action<GameTurn>? GameTurned;

    /// <summary>The projects folder.</summary>
    public string Folder => paths.Projects;

    /// <summary>The coder the offline command session hands requests to.</summary>
    public IOfflineCoder Coder => this;

    /// <summary>
    /// Lists the games folder each time it is read.
    /// </summary>
    public bool HasGame => games && Versions().Count > 0;

    /// <summary>From now on what is asked goes to the game.</summary>
    public void TurnToGames() => games = true;

    /// <summary>Deletes every version of the game and leaves games; the number of files deleted.</summary>
    public int ClearGames()
    {
        // Counts the files before deleting them, so the count returned and logged is the number
        // removed; the preview is left as it was.
        var versions = Versions();
        foreach (var file in versions)
            File.Delete(file);
        games = false;
        log($"[coding-local] cleared files={versions.Count}");
        return versions.Count;
    }

    /// <summary>Shuts the preview; <see cref="PreviewClosed.NoPreview"/> when no game has been shown.</summary>
    public PreviewClosed CloseGames() => preview is { } shown ? host.Close(shown) : PreviewClosed.NoPreview;

    /// <summary>Shows the latest game when there is one.</summary>
    public void OpenPreview()
    {
        if (Latest() is { } file)
            Show(file, asked: true);
    }

    /// <summary>
    /// Creates the folder first, so the host has something to open even before any game exists.
    /// </summary>
    public void ShowFolder()
    {
        Directory.CreateDirectory(Folder);
        host.ShowFolder(Folder);
    }

    /// <summary>Reads the instructions into the server's prompt cache, so the first game starts sooner.</summary>
    public void WarmGames()
    {
        // Runs in the background and is not awaited; a failure is only logged, and with a default
        // token the warm-up can't be cancelled.
        _ = Task.Run(async () =>
        {
            try
            {
                await warmServer.CompleteAsync(Instructions, default).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                log($"[coding-local] warm outcome=failed reason={e.GetType().Name}");
            }
        });
    }

    /// <summary>
    /// The stopwatch starts only after the semaphore is taken, so a turn's time leaves out the
    /// wait. GameTurned is raised while the semaphore is still held, so handlers finish before the
    /// next turn starts; a turn that throws raises nothing.
    /// </summary>
    public async Task<GameTurn> AskAsync(string asked, CancellationToken ct)
    {
        await line.WaitAsync(ct).ConfigureAwait(false);
        var watch = Stopwatch.StartNew();
        try
        {
            var turn = await TurnAsync(asked, watch, ct).ConfigureAwait(false);
            GameTurned?.Invoke(turn);
            return turn;
        }
        finally
        {
            line.Release();
        }
    }

    async Task<GameTurn> TurnAsync(string asked, Stopwatch watch, CancellationToken ct)
    {
        games = true;
        var versions = Versions();
        // Matches "undo" as a whole word anywhere in the request, in any case, as in "please UNDO
        // that". With fewer than two versions nothing is deleted.
        if (UndoAsked().IsMatch(asked))
        {
            if (versions.Count < 2)
                return new GameTurn(GameTurnKind.NotWritten, watch.Elapsed);
            // The freed number is used again, because the next file name is based on the count of
            // files.
            File.Delete(versions[^1]);
            Show(versions[^2], asked: false);
            return new GameTurn(GameTurnKind.Undid, watch.Elapsed);
        }

        // The newest page is the only history the model sees; earlier requests are not sent.
        var before = versions.Count > 0 ? await File.ReadAllTextAsync(versions[^1], ct).ConfigureAwait(false) : null;
        var messages = new JsonArray { new JsonObject { ["role"] = "system", ["content"] = Instructions } };
        if (before is not null)
            messages.Add(new JsonObject { ["role"] = "assistant", ["content"] = "```html\n" + before + "\n```" });
        messages.Add(new JsonObject { ["role"] = "user", ["content"] = asked });

        string? answer;
        // The completion runs inside the engine's Hold scope, which is disposed when the answer
        // arrives or the call throws.
        using (engine.Hold())
            answer = await engine.CompleteAsync(new JsonObject { ["messages"] = messages }, ct).ConfigureAwait(false);
        // Both a null answer and an answer with no ```html block end the turn without writing a
        // file.
        if (answer is null || HtmlBlock().Match(answer) is not { Success: true } block)
        {
            log("[coding-local] turn outcome=not_written");
            return new GameTurn(GameTurnKind.NotWritten, watch.Elapsed);
        }

        // Group 1 is the text between the first ```html and the next fence, because the match is
        // lazy; any later blocks are ignored.
        var page = block.Groups[1].Value.Trim();
        Directory.CreateDirectory(paths.Games);
        // With three versions the new file is game-004.html; three digits keep ordinal order the
        // same as number order up to game-999.
        var file = Path.Combine(paths.Games, $"game-{versions.Count + 1:D3}.html");
        await File.WriteAllTextAsync(file, page, ct).ConfigureAwait(false);
        Show(file, asked: false);
        // The first version counts as Made; later versions are judged by Compare.
        return before is null
            ? new GameTurn(GameTurnKind.Made, watch.Elapsed)
            : Compare(before, page, watch.Elapsed);
    }

    /// <summary>Only the style changed: restyled. Otherwise refreshed, with the balls it added.</summary>
    static GameTurn Compare(string before, string after, TimeSpan took)
    {
        // Only script contents are compared, so any change outside the scripts, markup as well as
        // CSS, counts as Styled. Otherwise added is the change in ball creations: from 2 to 5
        // gives 3, and a drop is reported as 0.
        if (Script(before) == Script(after))
            return new GameTurn(GameTurnKind.Styled, took);
        var added = BallMade().Matches(after).Count - BallMade().Matches(before).Count;
        return new GameTurn(GameTurnKind.Refreshed, took, Math.Max(0, added));
    }

    /// <summary>
    /// Joins the trimmed inner text of every script block, in page order.
    /// </summary>
    static string Script(string page) =>
        string.Join("\n", ScriptBlock().Matches(page).Select(match => match.Groups[1].Value.Trim()));

    void Show(string file, bool asked)
    {
        // Uses the text of the first title tag, or "Game" when there is none; the file is read
        // synchronously.
        var title = TitleTag().Match(File.ReadAllText(file)) is { Success: true } found ? found.Groups[1].Value.Trim() : "Game";
        preview = new CodingPreview(new Uri(file), title, OwnWindow: true);
        host.Show(preview, asked);
    }

    string? Latest() => Versions() is { Count: > 0 } versions ? versions[^1] : null;

    /// <summary>
    /// Sorted ordinally so the last entry is the newest; an empty list when the folder doesn't
    /// exist.
    /// </summary>
    List<string> Versions() => Directory.Exists(paths.Games)
        ? Directory.EnumerateFiles(paths.Games, "game-*.html").Order(StringComparer.Ordinal).ToList()
        : [];

    public ValueTask DisposeAsync()
    {
        line.Dispose();
        return ValueTask.CompletedTask;
    }

    [GeneratedRegex(@"\bundo\b", RegexOptions.IgnoreCase)]
    private static partial Regex UndoAsked();

    [GeneratedRegex(@"```html\s*(.*?)```", RegexOptions.Singleline | RegexOptions.IgnoreCase)]
    private static partial Regex HtmlBlock();

    [GeneratedRegex(@"<script[^>]*>(.*?)</script>", RegexOptions.Singleline | RegexOptions.IgnoreCase)]
    private static partial Regex ScriptBlock();

    [GeneratedRegex(@"<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase)]
    private static partial Regex TitleTag();

    /// <summary>
    /// Counts ball creations as either "new Ball" or "balls.push(".
    /// </summary>
    [GeneratedRegex(@"new\s+Ball\b|balls\.push\(", RegexOptions.IgnoreCase)]
    private static partial Regex BallMade();
}
