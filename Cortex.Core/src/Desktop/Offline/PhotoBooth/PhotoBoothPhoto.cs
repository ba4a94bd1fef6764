namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>One photo the booth took: when, and its caption if it has one.</summary>
public sealed record PhotoBoothPhoto(DateTimeOffset Taken, string? Caption);
