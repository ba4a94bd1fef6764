using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Voice;

/// <summary>
/// How the next call thinks: whether talk runs on this PC, and the address of the voice agent on
/// this PC that it then talks to.
/// </summary>
public sealed record CallAIConfiguration(bool TalkOnThisPc, Uri DirectAgentUrl)
{
    public const string TalkOnThisPcKey = "offline.talk_on_this_pc";
    public const string AgentUrlKey = "offline.agent_url";

    /// <summary>The voice runtime's own address.</summary>
    public static readonly Uri DefaultAgentUrl = new("ws://127.0.0.1:8320/v1/agent/converse");

    /// <summary>
    /// Read from the saved settings. A saved agent address is honoured only in developer builds.
    /// </summary>
    public static CallAIConfiguration From(IUserSettings settings, bool developer = false)
    {
        var url = developer && Uri.TryCreate(settings.Get(AgentUrlKey), UriKind.Absolute, out var saved)
            ? saved
            : DefaultAgentUrl;
        return new(settings.Get(TalkOnThisPcKey) == "true", url);
    }

    /// <summary>Working offline, talk always runs on this PC.</summary>
    public CallAIConfiguration WithWorkOffline(bool on) => on ? this with { TalkOnThisPc = true } : this;
}
