namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>Where Dictation's cleanup runs.</summary>
public enum PushToTalkCleanupDevice
{
    /// <summary>No cleanup.</summary>
    Off,
    /// <summary>A llama.cpp build on the graphics card.</summary>
    Gpu,
    /// <summary>A Windows ML build on the NPU.</summary>
    Npu,
}

/// <summary>What the cleanup row has chosen: the device and the model on it.</summary>
public sealed record PushToTalkCleanupChoice(PushToTalkCleanupDevice Device, string? ModelId)
{
    /// <summary>No cleanup.</summary>
    public static readonly PushToTalkCleanupChoice Off = new(PushToTalkCleanupDevice.Off, null);
}
