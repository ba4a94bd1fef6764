namespace Cortex.Core.Appearance.Orb;

/// <summary>What the orb is doing: idle, listening, thinking, speaking, taking dictation, resting or working.</summary>
public enum OrbActivity
{
    Idle,
    Listening,
    Thinking,
    Speaking,
    Dictating,
    Resting,
    Working,
}
