namespace Cortex.App.Settings;

/// <summary>
/// What the page needs from the app: whether the offline model is ready,
/// where its folder is, and a way to open that folder. The app supplies these;
/// it owns the files.
/// </summary>
public sealed record OfflineCodingHost(Func<bool> ModelReady, Func<string> Folder, Action ShowFolder);
