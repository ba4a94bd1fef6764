namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>The Windows ML builds the app offers, and the flag that turns Windows ML on.</summary>
public static class WindowsMlCatalog
{
    /// <summary>The feature flag that turns Windows ML on.</summary>
    public const string Flag = "offline_windows_ml";

    /// <summary>The published builds, NPU first.</summary>
    public static readonly IReadOnlyList<WindowsMlVariant> Variants =
    [
        new("qwen2.5-1.5b-instruct-npu", WindowsMlDevice.Npu, Dictation: true),
        new("phi-3.5-mini-instruct-npu", WindowsMlDevice.Npu, Dictation: false),
        new("qwen2.5-1.5b-instruct-gpu", WindowsMlDevice.Gpu, Dictation: true),
        new("phi-3.5-mini-instruct-gpu", WindowsMlDevice.Gpu, Dictation: false),
    ];

    /// <summary>Whether Windows ML is on, asked of the flags.</summary>
    public static bool On(Func<string, bool> isEnabled) => isEnabled(Flag);
}
