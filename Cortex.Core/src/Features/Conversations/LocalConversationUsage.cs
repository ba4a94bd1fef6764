namespace Cortex.Core.Features.Conversations;

/// <summary>How many voice conversations this computer keeps, and their size on disk.</summary>
public readonly record struct LocalConversationUsage(int Conversations, long Bytes);
