namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>How the bundle's host answered a fetch.</summary>
public enum SpeechServerFetchAnswer
{
    /// <summary>It sent the bytes asked for.</summary>
    Served,
    /// <summary>It sent nothing (an error status).</summary>
    Refused,
}
