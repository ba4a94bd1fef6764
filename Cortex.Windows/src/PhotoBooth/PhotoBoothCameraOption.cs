namespace Cortex.Windows.PhotoBooth;

/// <summary>One camera the booth can open: Windows' device id, the name it shows, and whether it is built into the PC.</summary>
public sealed record PhotoBoothCameraOption(string Id, string Name, bool BuiltIn);
