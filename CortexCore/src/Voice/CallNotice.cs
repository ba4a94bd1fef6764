namespace Cortex.Core.Voice;

/// <summary>A notice the call puts up: what happened, and the machine it concerns when it names one.</summary>
public sealed record CallNotice(CallNoticeKind Kind, string Machine = null);
