/*
 * Keeps slides in an in-memory list so that slide tools can be tested without a real deck. Callers
 * number slides from 1 and the list indexes from 0. Every call that names a slide goes through At,
 * which throws SlideDeckException with a readable sentence when the number is out of range.
 */
using Cortex.Windows.Slides;

namespace Cortex.Tests;

/// <summary>A presentation on paper, standing in for PowerPoint.</summary>
internal sealed class PaperDeck : ISlideDeck
{
    private readonly List<SlideDeckSlide> slides = [];

    public IReadOnlyList<string> Titles => slides.Select(slide => slide.Title).ToList();

    /// <summary>
    /// Read renumbers each slide from its list position, because the numbers stored by Add go stale
    /// after later inserts and deletes. The current slide is 1, or null when the deck is empty.
    /// </summary>
    public SlideDeckState Read() => new(slides.Select((slide, at) => slide with { Slide = at + 1 }).ToList(), slides.Count > 0 ? 1 : null);

    public int Add(int? after, string title, IReadOnlyList<string> bullets, string notes)
    {
        // A null after appends and 0 inserts first. For example, after 7 on a 3-slide deck clamps
        // to 3, so the new slide is appended as slide 4.
        var at = Math.Clamp(after ?? slides.Count, 0, slides.Count);
        // The last field is "content" when there are bullets and "title" otherwise.
        slides.Insert(at, new SlideDeckSlide(at + 1, title, bullets, notes, bullets.Count > 0 ? "content" : "title"));
        return at + 1;
    }

    public void Edit(int slide, string? title, IReadOnlyList<string>? bullets, string? notes)
    {
        var old = At(slide);
        // A null argument keeps the old value, so a single field can be edited alone.
        slides[slide - 1] = old with { Title = title ?? old.Title, Bullets = bullets ?? old.Bullets, Notes = notes ?? old.Notes };
    }

    public void Delete(int slide) => slides.Remove(At(slide));

    /// <summary>
    /// GoTo only checks that the slide exists and changes nothing, so Read still reports slide 1
    /// afterwards.
    /// </summary>
    public void GoTo(int slide) => At(slide);

    private SlideDeckSlide At(int slide) =>
        slide >= 1 && slide <= slides.Count ? slides[slide - 1] : throw new SlideDeckException($"There's no slide {slide}.");
}
