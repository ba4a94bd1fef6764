namespace Cortex.Core.Features.ProfileGraph;

/// <summary>A named group of facts in the user's constellation.</summary>
public sealed record ProfileGraphCluster(string Id, string Label);
