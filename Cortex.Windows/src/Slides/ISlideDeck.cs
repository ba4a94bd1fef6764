namespace Cortex.Windows.Slides;

/// <summary>
/// The presentation the slides server works on. Slide numbers are 1-based; a call that can't be
/// done throws <see cref="SlideDeckException"/>.
/// </summary>
public interface ISlideDeck
{
    /// <summary>The slides as they stand.</summary>
    SlideDeckState Read();

    /// <summary>Adds a slide after <paramref name="after"/> (0 puts it first; null puts it last) and returns its number.</summary>
    int Add(int? after, string title, IReadOnlyList<string> bullets, string notes);

    /// <summary>Changes the parts given (null leaves a part as it is).</summary>
    void Edit(int slide, string? title, IReadOnlyList<string>? bullets, string? notes);

    /// <summary>Deletes a slide.</summary>
    void Delete(int slide);

    /// <summary>Shows a slide.</summary>
    void GoTo(int slide);
}
