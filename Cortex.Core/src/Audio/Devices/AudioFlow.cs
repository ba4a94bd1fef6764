namespace Cortex.Core.Audio.Devices;

/// <summary>
/// Which way sound goes through an endpoint. The platform has two flows; the other names are
/// what callers that speak of a microphone or of a call's two directions call them.
/// </summary>
public enum AudioFlow
{
    /// <summary>Sound played out: speakers, headphones.</summary>
    Render,

    /// <summary>Sound taken in: microphones.</summary>
    Capture,

    /// <summary>The microphone: the capture flow.</summary>
    Microphone = Capture,

    /// <summary>What a call sends: the capture flow.</summary>
    Send = Capture,

    /// <summary>What a call receives: the render flow.</summary>
    Receive = Render,
}
