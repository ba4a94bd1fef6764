namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>A file in the bundle's archive: its name inside it and its unpacked size.</summary>
public sealed record SpeechServerZipEntry(string Name, long Length);
