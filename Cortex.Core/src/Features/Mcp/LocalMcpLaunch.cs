namespace Cortex.Core.Features.Mcp;

/// <summary>
/// How to start one local MCP server: its command line, folder and environment, how it is
/// fenced, its own home folder, and the paths it may and may not reach.
/// </summary>
public sealed record LocalMcpLaunch(
    string Id,
    string Command,
    IReadOnlyList<string> Args,
    string WorkingDir,
    IReadOnlyDictionary<string, string> Env,
    LocalMcpSandbox Sandbox,
    string Home,
    IReadOnlyList<string> AllowedPaths,
    IReadOnlyList<string> DeniedPaths);
