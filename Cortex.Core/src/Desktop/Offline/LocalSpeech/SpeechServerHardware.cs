namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Whether this PC can run the speech server, and what stands in the way when it can't.</summary>
public enum SpeechServerHardware
{
    /// <summary>A newer AMD NPU that works, with its driver and AMD's Ryzen AI Software.</summary>
    Supported,
    /// <summary>No AMD NPU, or one older than the server needs.</summary>
    TooOld,
    /// <summary>The NPU has no power profile the server can use.</summary>
    NoPowerProfile,
    /// <summary>The NPU is there but AMD's NPU driver isn't installed.</summary>
    NoDriver,
    /// <summary>The NPU is there with a driver but doesn't work.</summary>
    VaiqResidentFailed,
    /// <summary>AMD's Ryzen AI Software isn't installed.</summary>
    NoSoftware,
}
