namespace Cortex.App.Island;

/// <summary>
/// A call in trouble, as the island tells it: whether it failed or is only reconnecting, its
/// status and message, whether it is over, whether working offline is offered, and what is said.
/// </summary>
public sealed record IslandTrouble(bool Failed, string Status, string? Message, bool Dead, bool WorksOffline, string Spoken);
