namespace Cortex.Core.Audio.Devices;

/// <summary>Reads the call output setting ("audio.call_output") into its route.</summary>
public static class CallOutput
{
    /// <summary>The route a saved value names; anything unset or unknown is the default.</summary>
    public static CallOutputRoute RouteFrom(string? saved) => saved?.Trim().ToLowerInvariant() switch
    {
        "speakers" => CallOutputRoute.Speakers,
        "headset" => CallOutputRoute.Headset,
        _ => CallOutputRoute.Default,
    };
}
