namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>One file of the vision support download: where it comes from, where it goes, and its size.</summary>
/// <param name="Url">Where the file is fetched from.</param>
/// <param name="Path">Where it is kept on this PC.</param>
/// <param name="Bytes">Its size; a file on disk of any other size is not there yet.</param>
public sealed record PhotoBoothFile(Uri Url, string Path, long Bytes);
