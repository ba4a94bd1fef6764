namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>An installed build and the folder its files are in.</summary>
public sealed record WindowsMlFiles(WindowsMlVariant Variant, string Folder);
