namespace Cortex.Core.Voice;

/// <summary>A voice session the API minted: its id, the token the agent accepts, and whether it is a guest's.</summary>
public sealed record MintedSession(string SessionId, string Token, bool Guest)
{
    /// <summary>The headers the voice agent's socket is opened with.</summary>
    public Dictionary<string, string> Headers() => new()
    {
        ["Authorization"] = "Bearer " + Token,
        ["X-Session-Id"] = SessionId,
    };
}
