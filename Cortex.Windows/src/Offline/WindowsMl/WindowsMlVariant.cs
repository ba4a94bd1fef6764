namespace Cortex.Windows.Offline.WindowsMl;

/// <summary>One ONNX build of a local model: its id (also its folder's name), the accelerator it is built for, and whether Dictation's cleanup may use it.</summary>
public sealed record WindowsMlVariant(string Id, WindowsMlDevice Device, bool Dictation);
