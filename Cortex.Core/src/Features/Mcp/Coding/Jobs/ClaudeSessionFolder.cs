namespace Cortex.Core.Features.Mcp.Coding.Jobs;

/// <summary>
/// Claude Code's own record of its sessions on this PC: one folder per project under
/// <c>~/.claude/projects</c>, one <c>.jsonl</c> file per session.
/// </summary>
public sealed class ClaudeSessionFolder(string root)
{
    public ClaudeSessionFolder()
        : this(Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile), ".claude", "projects"))
    {
    }

    public string Root { get; } = root;

    /// <summary>The sessions there, most recently active first; none when Claude Code has never run.</summary>
    public IReadOnlyList<ClaudeSession> Sessions()
    {
        if (!Directory.Exists(Root)) return [];
        return Directory.EnumerateDirectories(Root)
            .SelectMany(project => Directory.EnumerateFiles(project, "*.jsonl").Select(file => new ClaudeSession(
                Path.GetFileNameWithoutExtension(file),
                Path.GetFileName(project),
                new DateTimeOffset(File.GetLastWriteTimeUtc(file), TimeSpan.Zero))))
            .OrderByDescending(session => session.LastActive)
            .ToArray();
    }
}

/// <summary>One Claude Code session: its id, the project folder it ran for (as Claude names it) and when it last wrote.</summary>
public sealed record ClaudeSession(string Id, string Project, DateTimeOffset LastActive);
