namespace Cortex.Core.Voice.ClientTools;

/// <summary>
/// What this client can do in the next call, from which the tools it offers the agent are chosen
/// (<see cref="ClientToolAdvertising.Names"/>).
/// </summary>
/// <param name="SignedIn">A signed-in user: the profile and the connected apps are there.</param>
/// <param name="Expressivity">The voice's expressivity may be changed.</param>
/// <param name="LookAtScreen">Looking at the person's screen is switched on.</param>
/// <param name="ScreenCapture">This PC can picture the window in front.</param>
/// <param name="DesktopControl">The assistant may act on the desktop.</param>
/// <param name="LocalMcp">Local coding servers are there for the call to reach.</param>
/// <param name="SpeechSpeed">How fast the assistant speaks may be changed.</param>
/// <param name="Shortcuts">The person's shortcuts may be run.</param>
/// <param name="OpenLinks">Links the agent sends are opened here.</param>
/// <param name="AtomicActions">The desktop's smallest acts here (<c>AtomicCaps.For</c>).</param>
/// <param name="CodingAgents">The coding agents the local servers run ("claude_code", "codex").</param>
/// <param name="SaveTranscripts">Transcripts are kept on this PC.</param>
/// <param name="MeetingRecorder">The agent may start and stop the meeting recorder.</param>
/// <param name="VisibleTargets">The windows on screen can be read and named.</param>
/// <param name="RecallConversations">Earlier conversations kept here may be recalled.</param>
/// <param name="Translation">Live translation may be started from a call.</param>
/// <param name="IslandHostsCall">The call shows in the docked island rather than a window.</param>
/// <param name="BrowserAgent">The browser agent is prepared.</param>
public sealed record ClientToolCapabilities(
    bool SignedIn,
    bool Expressivity,
    bool LookAtScreen,
    bool ScreenCapture,
    bool DesktopControl,
    bool LocalMcp,
    bool SpeechSpeed,
    bool Shortcuts,
    bool OpenLinks,
    IReadOnlyList<string> AtomicActions,
    IReadOnlyList<string> CodingAgents,
    bool SaveTranscripts,
    bool MeetingRecorder,
    bool VisibleTargets,
    bool RecallConversations,
    bool Translation,
    bool IslandHostsCall,
    bool BrowserAgent);
