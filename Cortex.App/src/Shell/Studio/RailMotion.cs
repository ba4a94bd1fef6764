namespace Cortex.App.Shell.Studio;

/// <summary>The Studio rail's width between open and compact as its spring moves.</summary>
public static class RailMotion
{
    /// <summary>The value <paramref name="t"/> of the way from <paramref name="open"/> to <paramref name="compact"/> (0 is open, 1 compact).</summary>
    public static double Mix(double open, double compact, double t) => open + (compact - open) * t;
}
