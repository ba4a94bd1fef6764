namespace Cortex.Core.Desktop.Offline;

/// <summary>Whether speech is listened for at the assistant's own local server.</summary>
public static class LocalServerSourceRule
{
    /// <summary>
    /// True when <paramref name="listening"/> is on this PC (a loopback host or localhost) at the
    /// port the assistant's own server takes.
    /// </summary>
    public static bool IsCortexs(Uri listening, int cortexPort) =>
        listening.IsLoopback && listening.Port == cortexPort;
}
