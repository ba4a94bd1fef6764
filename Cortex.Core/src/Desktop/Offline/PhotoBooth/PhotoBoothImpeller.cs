namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>One process of the local speech server, and the memory it holds in MB.</summary>
public sealed record PhotoBoothImpeller(int Pid, string Name, long PrivateMb, long ResidentMb);
