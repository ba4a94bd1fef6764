namespace Cortex.App.Island;

/// <summary>One finished section of a meeting's live notes: its heading and its items.</summary>
/// <param name="Numbered">Whether the items are steps, read in order and numbered.</param>
public sealed record IslandMeetingList(string Heading, IReadOnlyList<string> Items, bool Numbered)
{
    /// <summary>The items one per line, numbered from one when the list is numbered.</summary>
    public string Lines => string.Join("\n", Numbered ? Items.Select((item, i) => $"{i + 1}. {item}") : Items);
}
