namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>What the booth window's trouble screen says is wrong; <see cref="None"/> hides it.</summary>
public enum PhotoBoothTrouble
{
    None,

    /// <summary>The camera is not giving pictures.</summary>
    Camera,

    /// <summary>The model (the booth's engine) is not up.</summary>
    Engine,

    /// <summary>The speech server is down or restarting.</summary>
    SpeechServer,

    /// <summary>The conversation is not hearing the room.</summary>
    Listening,

    /// <summary>The booth's voice cannot be made.</summary>
    Voice,
}
