namespace Cortex.App.Island;

/// <summary>The control row's words for the wake word's mic pill.</summary>
public static class IslandRowText
{
    /// <summary>"Listen for “Hey Cortex”": turns the wake word on.</summary>
    public static string Listen(string phrase) => $"Listen for “{phrase}”";

    /// <summary>"Stop listening for “Hey Cortex”": turns the wake word off.</summary>
    public static string StopListening(string phrase) => $"Stop listening for “{phrase}”";
}
