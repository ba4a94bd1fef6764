namespace Cortex.App.Island;

/// <summary>One row of a card's body, known by its key.</summary>
public abstract record IslandCardRow(string Key);

/// <summary>
/// A line of words: its style and glyph, how many lines it may take, what a tap on it does, and
/// whether a change to it is announced.
/// </summary>
public sealed record IslandCardLine(
    string Key,
    string Text,
    IslandCardLineStyle Style,
    IslandCardGlyph Glyph,
    int MaxLines,
    Action? Tap,
    bool Announced) : IslandCardRow(Key)
{
    /// <summary>The small label above the words, when the line has one.</summary>
    public string? Label { get; init; }
}

/// <summary>
/// A field: its label, its words, the name a screen reader gives it, whether it can be edited and
/// runs to several lines, what a change sends, and its placeholder and error.
/// </summary>
public sealed record IslandCardField(
    string Key,
    string Label,
    string? Text,
    string Name,
    bool Editable,
    bool Multiline,
    Action<string> Changed,
    string? Placeholder,
    string? Error) : IslandCardRow(Key)
{
    /// <summary>Whether the words are code, set in a fixed-width face.</summary>
    public bool Code { get; init; }
}
