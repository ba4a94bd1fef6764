namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>A photo the booth window took: the encoded picture and when it was taken.</summary>
public sealed record PhotoBoothShot(byte[] Png, DateTimeOffset At);
