using Cortex.Core.Desktop.BrowserAgent;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Safety;
using Cortex.Core.Desktop.Shortcuts;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.Mcp.Coding.Jobs;
using Cortex.Core.Sessions.Translate;
using Cortex.Wire;

namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// The client tools this app runs itself, by the names the agent calls them, and which of them a
/// call is offered.
/// </summary>
public static class ClientToolAdvertising
{
    /// <summary>The agent may send links for this PC to open (answered by the call's open-link frames).</summary>
    public const string OpenLinkName = "open_link";

    /// <summary>The agent may start and stop the meeting recorder (answered by the call's recorder frames).</summary>
    public const string MeetingRecorderName = "meeting_recorder";

    private static readonly HashSet<string> Executable = new(StringComparer.Ordinal)
    {
        SetSpeechSpeedTool.ToolName,
        SetExpressivityTool.ToolName,
        SwitchPersonaTool.ToolName,
        ConnectServiceTool.CalendarName,
        ConnectServiceTool.GmailName,
        LookAtMyScreenTool.ToolName,
        StartScreenBroadcastTool.ToolName,
        StartDictationTool.ToolName,
        StopDictationTool.ToolName,
        RunShortcutTool.ToolName,
        CodingJobsTool.ToolName,
        LocalMcpTool.StatusName,
        LocalMcpTool.DecideName,
        CodingSessionTool.ToolName,
        RecallLocalConversationsTool.ToolName,
        StartTranslationTool.ToolName,
        BrowserTaskTool.ToolName,
    };

    /// <summary>A tool of this name is run here, by the client tool dispatcher.</summary>
    public static bool IsExecutable(string name) => Executable.Contains(name);

    /// <summary>
    /// The local coding servers may be offered: one of them runs, and the call talks to the
    /// assistant's servers (a call on this PC's own voice runtime has no client tools).
    /// </summary>
    public static bool LocalMcpReady(LocalMcpStore store, CallAIConfiguration ai) =>
        !ai.TalkOnThisPc && store.Servers.Any(server => server.Status == LocalMcpStatus.Running);

    /// <summary>The tools a call with these capabilities is offered, on this desktop, each once.</summary>
    public static IReadOnlyList<string> Names(ClientToolCapabilities caps, DesktopPlatform platform)
    {
        var names = new List<string>();
        void Offer(bool when, params string[] tools)
        {
            if (when) names.AddRange(tools);
        }

        var desktop = caps.DesktopControl && platform != DesktopPlatform.Linux;
        var coding = caps.CodingAgents.Count > 0;
        Offer(caps.SpeechSpeed, SetSpeechSpeedTool.ToolName);
        Offer(caps.Expressivity, SetExpressivityTool.ToolName);
        Offer(caps.SignedIn, SwitchPersonaTool.ToolName, ConnectServiceTool.CalendarName, ConnectServiceTool.GmailName);
        Offer(caps.LookAtScreen && caps.ScreenCapture, LookAtMyScreenTool.ToolName, StartScreenBroadcastTool.ToolName);
        Offer(desktop, StartDictationTool.ToolName, StopDictationTool.ToolName,
            DesktopFunctionCalls.WorkOnMyComputer, DesktopFunctionCalls.OpenAppName);
        Offer(desktop && caps.AtomicActions.Contains("copy"), DesktopControlActions.CopyTextName);
        Offer(desktop && caps.VisibleTargets, DesktopControlActions.ControlWindowName);
        Offer(caps.Shortcuts, RunShortcutTool.ToolName);
        Offer(caps.OpenLinks, OpenLinkName);
        Offer(coding, CodingJobsTool.ToolName);
        Offer(caps.LocalMcp, [.. LocalMcpTool.Names]);
        Offer(caps.LocalMcp && coding, CodingSessionTool.ToolName);
        Offer(caps.SaveTranscripts && caps.RecallConversations, RecallLocalConversationsTool.ToolName);
        Offer(caps.MeetingRecorder, MeetingRecorderName);
        Offer(caps.Translation, StartTranslationTool.ToolName);
        Offer(caps.BrowserAgent && desktop, BrowserTaskTool.ToolName);
        return names.Distinct(StringComparer.Ordinal).ToList();
    }
}
