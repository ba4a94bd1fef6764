namespace Cortex.Core.Voice;

/// <summary>Coding mode on a call: the layer it shows, how many asks it has had, and whether it is turning off.</summary>
public sealed record CodingMode(CodingLayer Layer, int Asks, bool TurningOff);
