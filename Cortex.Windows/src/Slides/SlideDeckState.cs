namespace Cortex.Windows.Slides;

/// <summary>One slide as the slides server reports it: its 1-based number, title, bullets, speaker notes and kind.</summary>
public sealed record SlideDeckSlide(int Slide, string Title, IReadOnlyList<string> Bullets, string Notes, string Kind);

/// <summary>The open deck's slides and the slide showing, when one is.</summary>
public sealed record SlideDeckState(IReadOnlyList<SlideDeckSlide> Slides, int? Current);
