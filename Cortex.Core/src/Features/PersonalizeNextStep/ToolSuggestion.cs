using Cortex.Core.Features.Mcp;

namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>What the Tools step suggests adding.</summary>
public abstract record ToolSuggestion
{
    private ToolSuggestion() { }

    /// <summary>MCP servers found in apps on this computer (Claude Code, VS Code...), ready to import.</summary>
    public sealed record ImportLocal(int Count, IReadOnlyList<string> Sources) : ToolSuggestion;

    /// <summary>A server from the assistant's catalog, and a request to try with it.</summary>
    public sealed record Catalog(McpCatalogServer Server, string Example) : ToolSuggestion;
}
