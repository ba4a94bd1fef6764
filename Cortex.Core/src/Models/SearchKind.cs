namespace Cortex.Core.Models;

/// <summary>What a section of search results holds.</summary>
public enum SearchKind
{
    Settings,
    Call,
    Conversation,
}
