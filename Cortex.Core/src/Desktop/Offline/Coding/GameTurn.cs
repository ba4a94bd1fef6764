namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>One finished coding turn: what it did, how long it took, and the balls it added.</summary>
public sealed record GameTurn(GameTurnKind Kind, TimeSpan Took, int BallsAdded = 0);
