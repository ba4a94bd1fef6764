using System.IO;

namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>
/// One coding agent's session in a project folder: what was asked, where, and a summary of what
/// it is doing once it has one.
/// </summary>
public sealed class CodingSession
{
    public string Id { get; init; }

    /// <summary>The full path of the project folder.</summary>
    public string Folder { get; init; }

    public string Prompt { get; init; }

    public DateTimeOffset StartedAt { get; init; }

    /// <summary>The server's name for the agent, e.g. "Claude Code".</summary>
    public string ServerLabel { get; init; }

    /// <summary>Whether the session is still at work.</summary>
    public CodingSessionStatus Status { get; set; }

    /// <summary>What the agent's own output says it is doing.</summary>
    public CodingTrace Trace { get; } = new();

    /// <summary>What the session is doing, in a line; null until there is one.</summary>
    public string Summary { get; set; }

    /// <summary>The folder's own name: "C:\src\web" gives "web". Null without a folder.</summary>
    public string FolderName => Folder is null ? null : Path.GetFileName(Folder.TrimEnd('/', '\\'));
}
