using Cortex.Core.Desktop.Shortcuts;
using Cortex.Core.Features.Mcp.Coding.Jobs;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>The client tools this app runs itself, by the names the agent calls them.</summary>
public static class ClientToolAdvertising
{
    private static readonly HashSet<string> Executable = new(StringComparer.Ordinal)
    {
        SetSpeechSpeedTool.ToolName,
        ConnectServiceTool.CalendarName,
        ConnectServiceTool.GmailName,
        RunShortcutTool.ToolName,
        CodingJobsTool.ToolName,
        RecallLocalConversationsTool.ToolName,
        "start_translation",
    };

    /// <summary>A tool of this name is run here, by the client tool dispatcher.</summary>
    public static bool IsExecutable(string name) => Executable.Contains(name);
}
