namespace Cortex.Core.Features.Mcp.Coding.Jobs;

/// <summary>
/// The coding work on this PC: the coding sessions Cortex started through its local MCP, and the
/// sessions Claude Code ran by itself, newest first.
/// </summary>
public sealed class CodingJobs(ClaudeSessionFolder claude, Func<IReadOnlyList<CodingSession>> sessions)
{
    /// <summary>The jobs now, newest first.</summary>
    public IReadOnlyList<CodingJob> List() =>
        sessions()
            .Select(session => new CodingJob(session.Id, "cortex", session.FolderName, session.Status.ToString().ToLowerInvariant(),
                session.StartedAt, session.Prompt, session.Summary))
            .Concat(claude.Sessions().Select(session => new CodingJob(session.Id, "claude", session.Project, "recorded",
                session.LastActive, null, null)))
            .OrderByDescending(job => job.When)
            .ToArray();
}

/// <summary>One coding job: its id, who ran it ("cortex" or "claude"), its project, its status, when, its ask and its summary.</summary>
public sealed record CodingJob(string Id, string Source, string? Project, string Status, DateTimeOffset When, string? Prompt, string? Summary);
