namespace Cortex.App.Island;

/// <summary>A button on the island's call row. The views name some both ways, so those have an alias.</summary>
public enum IslandWingButton
{
    /// <summary>The orb itself: start, end or show.</summary>
    Orb,
    /// <summary>The microphone.</summary>
    Mic,
    /// <summary>The assistant's voice.</summary>
    Sound,
    /// <summary>End the call.</summary>
    End,
    /// <summary>Same as <see cref="End"/>: the recording pill's Stop, which ends the meeting's call.</summary>
    StopMeeting = End,
    /// <summary>Same as <see cref="Mic"/>.</summary>
    Mute = Mic,
    /// <summary>Same as <see cref="Sound"/>.</summary>
    Voice = Sound,
    /// <summary>Same as <see cref="Sound"/>.</summary>
    Voices = Sound,
}
