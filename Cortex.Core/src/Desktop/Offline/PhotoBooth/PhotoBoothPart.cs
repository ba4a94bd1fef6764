namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>A part of the booth the event supervises and retries when it fails.</summary>
public enum PhotoBoothPart
{
    /// <summary>The window and its camera.</summary>
    Display,

    /// <summary>The local model server with the booth's model.</summary>
    Model,

    /// <summary>The booth's conversation hearing the room.</summary>
    Listening,

    /// <summary>The local speech server.</summary>
    SpeechServer,

    /// <summary>The booth's voice.</summary>
    Voice,
}
