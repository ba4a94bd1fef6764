namespace Cortex.App.Pages.Personalize.Mcp;

/// <summary>A common local server offered when adding a command: the program it starts and what it needs.</summary>
public sealed record LocalMcpPreset(string Id, string Name, string Detail, string Command, string? Runtime, bool NeedsFolders)
{
    /// <summary>The presets in the order offered: the filesystem server, then a custom command.</summary>
    public static readonly IReadOnlyList<LocalMcpPreset> All =
    [
        new("filesystem", "Filesystem", "Read and change files in the folders you choose.",
            "npx -y @modelcontextprotocol/server-filesystem", "node", NeedsFolders: true),
        new("custom", LocalMcpText.Custom, LocalMcpText.CustomDetail, "", null, NeedsFolders: false),
    ];

    /// <summary>"Needs node", or null for a preset that needs no runtime.</summary>
    public string? Needs => Runtime is { } runtime ? LocalMcpText.NeedsRuntime(runtime) : null;
}
