namespace Cortex.Core.Audio.Devices;

/// <summary>One sound device the platform lists: its platform id and the name it shows.</summary>
public sealed record AudioEndpoint(string Id, string Name);
