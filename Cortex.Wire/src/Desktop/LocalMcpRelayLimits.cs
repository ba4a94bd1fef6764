/*
 * Shared numeric, time and pattern limits for relaying local MCP tool calls, exposed as constants
 * and static read-only values for other code to enforce.
 */
using System.Text.RegularExpressions;

namespace Cortex.Wire.Desktop;

public static class LocalMcpRelayLimits
{
    public const int Version = 1;
    public const int ServersMax = 10;
    public const int ServerLabelMax = 80;
    public const int ToolNameMax = 160;
    public const int ToolCountMax = 1000;
    public const int JobIdMax = 128;
    public const int ArgumentsMaxChars = 8_192;
    public const int PendingPerAccount = 20;
    public const int CallsPerMinute = 20;
    public const int OperationsPerMinute = 60;
    public const int DecisionsPerMinute = 30;
    public static readonly TimeSpan ApprovalTtlMax = TimeSpan.FromMinutes(10);
    public static readonly TimeSpan ClockSkew = TimeSpan.FromSeconds(30);
    public static readonly TimeSpan RelayTimeout = TimeSpan.FromSeconds(15);
    public static readonly TimeSpan ReadyGrace = TimeSpan.FromMinutes(5);
    /// <summary>
    /// Anchored pattern of 1 to 128 letters, digits, underscores or hyphens, matching JobIdMax;
    /// ArgumentsSha256 below requires exactly 64 lowercase hex characters.
    /// </summary>
    public static readonly Regex JobId = new("^[A-Za-z0-9_-]{1,128}$", RegexOptions.CultureInvariant);
    public static readonly Regex ArgumentsSha256 = new("^[0-9a-f]{64}$", RegexOptions.CultureInvariant);
}
