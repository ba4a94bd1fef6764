namespace Cortex.Core.Voice.LocalAgent;

/// <summary>The on-device agent's instructions for a call, addressed to the person by first name when known.</summary>
public static class LocalAgentPrompt
{
    public static string For(string? firstName)
    {
        var who = string.IsNullOrWhiteSpace(firstName) ? "the person" : firstName.Trim();
        return $"You are Cortex, a voice assistant running on this computer without the internet. "
            + $"You are talking with {who}. Keep answers short and spoken: one or two sentences, no lists or markup. "
            + "When you can't do something offline, say so plainly.";
    }
}
