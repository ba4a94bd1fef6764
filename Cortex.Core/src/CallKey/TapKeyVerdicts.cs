namespace Cortex.Core.CallKey;

/// <summary>How the log words what a tap did.</summary>
public static class TapKeyVerdicts
{
    public static string Describe(CallKeyTap tap) => tap switch
    {
        CallKeyTap.Started => "started a session",
        _ => "ended the session",
    };
}
