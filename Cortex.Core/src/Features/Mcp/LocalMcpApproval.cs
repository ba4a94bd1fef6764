using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Features.Mcp;

/// <summary>The person's standing answer for actions of the MCP servers on this PC.</summary>
public static class LocalMcpApproval
{
    /// <summary>Saved "true" when the person chose to allow every local action without asking.</summary>
    public const string AlwaysAllowKey = "local_mcp.always_allow";

    /// <summary>Whether local MCP actions run without asking first.</summary>
    public static bool AlwaysAllows(IUserSettings settings) => settings.Get(AlwaysAllowKey) == "true";
}
