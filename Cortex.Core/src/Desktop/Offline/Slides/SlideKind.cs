namespace Cortex.Core.Desktop.Offline.Slides;

/// <summary>What a slide is laid out as.</summary>
public enum SlideKind
{
    Content,
    Title,
    Section,
    Blank,
}

/// <summary>Reads a slide's kind as the slides server names it.</summary>
public static class SlideKinds
{
    /// <summary>"title", "section" or "blank"; anything else (or nothing) is a content slide.</summary>
    public static SlideKind Of(string? name) => name switch
    {
        "title" => SlideKind.Title,
        "section" => SlideKind.Section,
        "blank" => SlideKind.Blank,
        _ => SlideKind.Content,
    };
}
