namespace Cortex.Core.Voice;

/// <summary>One check of the local voice agent: its verdict and the detail it gave.</summary>
public sealed record LocalAgentCheckResult(LocalAgentVerdict Verdict, string Detail)
{
    /// <summary>Only a confirmed agent is ready for a call.</summary>
    public bool IsReady => Verdict == LocalAgentVerdict.Confirmed;
}
