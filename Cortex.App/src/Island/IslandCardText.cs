namespace Cortex.App.Island;

/// <summary>The words of the island's finished lines for cards.</summary>
public static class IslandCardText
{
    /// <summary>The line once the assistant has looked at the screen.</summary>
    public const string Looked = "Looked at your screen";

    /// <summary>The line once a message went out: "Sent to Sarah Lee".</summary>
    public static string SentTo(string recipient) => "Sent to " + recipient;
}
