namespace Cortex.App.Island;

/// <summary>A request the call made to connect an app: where to connect it and what it is called.</summary>
public sealed record IslandConnectRequest(string Url, string Label);
