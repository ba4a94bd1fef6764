namespace Cortex.Core.Models;

/// <summary>One section of grouped search results: what it holds, its heading and its hits.</summary>
public sealed record SearchSection(SearchKind Kind, string Title, IReadOnlyList<object> Items);
