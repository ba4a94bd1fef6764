namespace Cortex.Core.Features.CallHistory;

/// <summary>Which way a call went: someone called in, the assistant called out, or the user talked with the assistant.</summary>
public enum CallRecordKind
{
    Assistant,
    Incoming,
    Outgoing,
}
