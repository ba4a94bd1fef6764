namespace Cortex.Core.Features.CallHistory;

/// <summary>One line of a call's transcript: who spoke (<c>user</c> or <c>assistant</c>) and what was said.</summary>
public sealed record CallRecordEntry(string Speaker, string Text);
