namespace Cortex.App.Island;

/// <summary>Whose card it is, which sets its colours.</summary>
public enum IslandCardSkin
{
    Cortex,
    Gmail,
}

/// <summary>The mark at the head of a card's bar.</summary>
public enum IslandCardMark
{
    None,
    Offline,
    MicOff,
    Alert,
    Tool,
    Plugin,
    Computer,
}

/// <summary>How a card line's words are set.</summary>
public enum IslandCardLineStyle
{
    Plain,
    Dim,
    Detail,
    Paragraph,
    Warning,
}

/// <summary>The glyph before a card line.</summary>
public enum IslandCardGlyph
{
    None,
    Warning,
    Waiting,
}

/// <summary>The tone a card's notice is drawn in.</summary>
public enum IslandCardTone
{
    Waiting,
    Good,
    Warning,
}
