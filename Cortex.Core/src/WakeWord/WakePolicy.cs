namespace Cortex.Core.WakeWord;

/// <summary>Whether saying the assistant's name starts it.</summary>
public static class WakePolicy
{
    /// <summary>On only when the stored switch says "true"; a missing value is off.</summary>
    public static bool IsEnabled(string? stored) => stored == "true";
}
