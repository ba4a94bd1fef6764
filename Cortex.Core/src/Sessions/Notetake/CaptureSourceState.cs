namespace Cortex.Core.Sessions.Notetake;

/// <summary>Whether one of a recording's audio sources is being captured.</summary>
public enum CaptureSourceState
{
    /// <summary>Captured.</summary>
    On,
    /// <summary>Not captured.</summary>
    Off,
}
