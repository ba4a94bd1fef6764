namespace Cortex.Core.Appearance.Orb;

/// <summary>
/// What the orb is doing: idle (the rebrand mark calls it awake), listening, thinking, speaking,
/// taking dictation, resting or working; or, for the rebrand mark, ready, lifting off or saturated.
/// </summary>
public enum OrbActivity
{
    Idle,
    Listening,
    Thinking,
    Speaking,
    Dictating,
    Resting,
    Working,
    Ready,
    LiftOff,
    Saturated,
    Awake = Idle,
}
