namespace Cortex.Core.Audio.Devices;

/// <summary>Where the person set a call's sound to go, which also says which microphone goes with it.</summary>
public enum CallOutputRoute
{
    /// <summary>The platform's default devices.</summary>
    Default,

    /// <summary>The PC's speakers and its own microphone.</summary>
    Speakers,

    /// <summary>The headset the platform uses for calls.</summary>
    Headset,
}
