namespace Cortex.Core.Features.ProfileGraph;

/// <summary>
/// One star in the user's constellation: what the assistant believes, where it learned it, and
/// whether the user confirmed it. Kind "fact" is a belief; "list_pointer" points at a list.
/// </summary>
public sealed record ProfileGraphNode(
    string Id,
    string Label,
    string Cluster,
    string Kind = "fact",
    string? Source = null,
    bool Confirmed = false)
{
    public bool IsFact => Kind == "fact";

    public bool IsListPointer => Kind == "list_pointer";

    /// <summary>Every term is found, ignoring case, in the label or the source.</summary>
    public bool Matches(IReadOnlyList<string> terms) =>
        terms.All(term => Label.Contains(term, StringComparison.OrdinalIgnoreCase)
            || (Source?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false));
}
