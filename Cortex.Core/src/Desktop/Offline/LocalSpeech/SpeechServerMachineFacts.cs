namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>What a survey found on this PC: its processor, its NPUs, and whether AMD's Ryzen AI Software is installed.</summary>
public sealed record SpeechServerMachineFacts(string Cpu, IReadOnlyList<NpuDevice> Npus, bool RyzenAi);
