using Cortex.Core.Features.Mcp;

namespace Cortex.App.Call.McpApproval;

/// <summary>Glanceable copy for the inline action approval. The glance paints
/// a subject-first title (app · action or the app's name alone), a
/// destructive sentence in its own warm tint, and a passive
/// "server · tool" disclosure line near Details; every string here is
/// pure, backend-free, and testable.</summary>
public static class McpActionApprovalText
{
    /// <summary>Fallback when the server has no usable name.</summary>
    public const string YourApp = "your connected app";

    /// <summary>The disclosure header ahead of the raw inputs. Enough to
    /// orient the reader, and short enough to stay quiet.</summary>
    public const string Inputs = "Inputs";

    /// <summary>The deny control.</summary>
    public const string Deny = "Deny";

    /// <summary>The approve control.</summary>
    public const string Approve = "Approve";

    /// <summary>The scoped persist control. Means: allow this app to run
    /// this one action without asking every time — nothing broader.</summary>
    public const string AlwaysAllow = "Always allow";

    /// <summary>Shown after a tap, while the decision is on its way.</summary>
    public const string Sending = "Sending…";

    /// <summary>The product's own words for whichever device it is
    /// running on. Hardcoded "PC" read as a bug on macOS and on Android.</summary>
    public static readonly string OnThisPc = OperatingSystem.IsWindows() ? "Approve on this PC?" : "Approve on this computer?";

    /// <summary>The server's name, trimmed; <see cref="YourApp"/> when it
    /// gives no usable one.</summary>
    public static string ServerName(string server)
    {
        // Every line here names the server through this method. " Calendar " gives "Calendar".
        var trimmed = server.Trim();
        // An empty or all-space name falls back to YourApp. So Title("  ") reads "Run this on your
        // connected app?", and Destructive("") reads "your connected app marks this as able to
        // delete or overwrite data."
        return trimmed.Length > 0 ? trimmed : YourApp;
    }

    /// <summary>The glance headline. Subject-first: when the board already
    /// supplied a plain-language action title ("Create event", "Move
    /// file"), the glance shows "Create event in Google Calendar?" — the
    /// action leads, the app is the place. When no title was available,
    /// the server alone is named. Never the MCP tool name.</summary>
    public static string Title(string server, string? action = null) =>
        string.IsNullOrEmpty(action)
            ? $"Run this on {ServerName(server)}?"
            : $"{action} in {ServerName(server)}?";

    /// <summary>The destructive callout the glance paints in its warm
    /// tint. Named plainly ("marks this as"), and kept distinct from the
    /// passive <see cref="ToolLine"/> disclosure so the server's own
    /// one-word label ("destructive") reads as a label, not as an
    /// authoritative statement about the action.</summary>
    public static string Destructive(string server) =>
        $"{ServerName(server)} marks this as able to delete or overwrite data.";

    /// <summary>The passive "server · tool" disclosure line the page keeps
    /// for audit and tests. Drawn near Details and in the muted tone; no
    /// longer the glance headline.</summary>
    public static string ToolLine(string server, string tool) => $"{ServerName(server)} · {tool}";

    /// <summary>The single sentence a settled card keeps showing. Mentions
    /// the server because the tool names have no meaning to anyone else.</summary>
    public static string Outcome(McpActionOutcome outcome, string server) => outcome switch
    {
        McpActionOutcome.Sent => $"Done. {ServerName(server)} ran it.",
        McpActionOutcome.Unconfirmed => $"It didn't finish. It may have reached {ServerName(server)}, so check there before trying again.",
        McpActionOutcome.Refused => "Denied.",
        _ => "Couldn't confirm. It's still in Activity under Connected apps."
    };
}
