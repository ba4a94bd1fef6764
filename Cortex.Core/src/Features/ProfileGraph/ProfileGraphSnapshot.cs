namespace Cortex.Core.Features.ProfileGraph;

/// <summary>The constellation as last loaded: its clusters and its nodes.</summary>
public sealed record ProfileGraphSnapshot(IReadOnlyList<ProfileGraphCluster> Clusters, IReadOnlyList<ProfileGraphNode> Nodes)
{
    public static readonly ProfileGraphSnapshot Empty = new([], []);
}
