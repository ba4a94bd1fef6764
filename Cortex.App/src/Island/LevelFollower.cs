namespace Cortex.App.Island;

/// Single-pole smoothed display of a 0..1 level, for orb meters.
public sealed class LevelFollower
{
    /// <summary>
    /// Each step closes 55 percent of the gap when rising and 15 percent when falling: from 0
    /// toward 1, one step gives 0.55.
    /// </summary>
    public const float Attack = 0.55f;
    public const float Release = 0.15f;

    public float Level { get; private set; }

    /// Advances one tick toward the target and returns the smoothed level.
    public float Step(float raw)
    {
        // Attack is faster than release, consistently everywhere a mic meter appears.
        Level += (raw - Level) * (raw > Level ? Attack : Release);
        return Level;
    }

    public void Reset()
    {
        Level = 0;
    }
}
