namespace Cortex.Core.Desktop.Offline.Slides;

/// <summary>The deck's slides in order, and the slide showing when one is.</summary>
public sealed record DeckOutline(IReadOnlyList<DeckSlide> Slides, int? Current);

/// <summary>One slide: its 1-based number, title, bullets, speaker notes and kind.</summary>
public sealed record DeckSlide(int Slide, string Title, IReadOnlyList<string> Bullets, string Notes, SlideKind Kind);
