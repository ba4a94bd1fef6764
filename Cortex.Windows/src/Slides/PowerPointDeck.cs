/*
 * Carries out slide deck operations on whichever presentation PowerPoint has active, using
 * late-bound dynamic COM calls. Each public method passes a lambda to Use. Use finds or starts
 * PowerPoint through its ProgID, checks that a presentation is open, and turns COM failures into a
 * SlideDeckException with a sentence fit to show. Reading walks the slides in PowerPoint's 1-based
 * order, taking the title, the body placeholder's lines and the notes placeholder's text. Writing
 * goes through Write, which touches only the parts it is given. Slide checks each slide number
 * before any edit, delete or navigation.
 */
using System.Runtime.InteropServices;

namespace Cortex.Windows.Slides;

/// <summary>
/// The presentation open in PowerPoint, driven through PowerPoint's own automation (late-bound
/// COM). PowerPoint is a single-instance server, so asking for it finds the copy the person has
/// open; with no presentation open every call says so.
/// </summary>
public sealed class PowerPointDeck : ISlideDeck
{
    /// <summary>
    /// PowerPoint layout and placeholder enumeration values, used to pick a new slide's layout, to
    /// classify slides and to find body text.
    /// </summary>
    private const int LayoutTitle = 1;
    private const int LayoutText = 2;
    private const int LayoutBlank = 12;
    private const int LayoutSectionHeader = 33;
    private const int PlaceholderBody = 2;
    private const int PlaceholderObject = 7;
    /// <summary>
    /// Office booleans report true as -1, so HasTitle is compared with this value rather than cast.
    /// </summary>
    private const int MsoTrue = -1;

    public SlideDeckState Read() => Use<SlideDeckState>(presentation =>
    {
        var slides = new List<SlideDeckSlide>();
        // PowerPoint collections are 1-based, so numbers run from 1 to Count inclusive and double
        // as the slide numbers reported.
        int count = presentation.Slides.Count;
        for (var number = 1; number <= count; number++)
        {
            var slide = presentation.Slides.Item(number);
            slides.Add(new SlideDeckSlide(number, Title(slide), Bullets(slide), Notes(slide), Kind((int)slide.Layout)));
        }
        return new SlideDeckState(slides, Current(presentation));
    });

    public int Add(int? after, string title, IReadOnlyList<string> bullets, string notes) => Use<int>(presentation =>
    {
        int count = presentation.Slides.Count;
        // after is the slide to follow, and null means the end. With 5 slides: after 2 gives 3,
        // after 0 gives 1, null gives 6. Out-of-range values clamp, so after 9 gives 6 and after
        // -4 gives 1.
        var at = Math.Clamp((after ?? count) + 1, 1, count + 1);
        // A slide with bullets gets the title-and-text layout, so Write finds a body placeholder;
        // other slides get the title layout.
        var slide = presentation.Slides.Add(at, bullets.Count > 0 ? LayoutText : LayoutTitle);
        Write(slide, title, bullets, notes);
        // Returns the insert position, which is the new slide's number.
        return at;
    });

    public void Edit(int slide, string? title, IReadOnlyList<string>? bullets, string? notes) =>
        Use<int>(presentation => { Write(Slide(presentation, slide), title, bullets, notes); return 0; });

    public void Delete(int slide) => Use<int>(presentation => { Slide(presentation, slide).Delete(); return 0; });

    public void GoTo(int slide) => Use<int>(presentation =>
    {
        // Called only for its range check, which throws before navigating to a slide that doesn't
        // exist.
        Slide(presentation, slide);
        // A running slide show takes precedence over the editor window.
        if (presentation.SlideShowWindows.Count > 0)
            presentation.SlideShowWindow.View.GotoSlide(slide);
        else
            presentation.Application.ActiveWindow.View.GotoSlide(slide);
        return 0;
    });

    /// <summary>
    /// Two try blocks keep the messages apart: failures while reaching PowerPoint say it didn't
    /// answer, and failures inside the work say it refused. A SlideDeckException thrown by the work
    /// passes through unchanged.
    /// </summary>
    private static T Use<T>(Func<dynamic, T> work)
    {
        dynamic presentation;
        try
        {
            var type = Type.GetTypeFromProgID("PowerPoint.Application")
                ?? throw new SlideDeckException("PowerPoint isn't installed on this PC.");
            // CreateInstance attaches to the running single-instance server if there is one.
            dynamic application = Activator.CreateInstance(type)!;
            if ((int)application.Presentations.Count == 0)
                throw new SlideDeckException("Open a presentation in PowerPoint first.");
            presentation = application.ActivePresentation;
        }
        catch (COMException e)
        {
            throw new SlideDeckException("PowerPoint didn't answer.", e);
        }
        try
        {
            return work(presentation);
        }
        catch (COMException e)
        {
            throw new SlideDeckException("PowerPoint didn't take that.", e);
        }
    }

    private static dynamic Slide(dynamic presentation, int number)
    {
        int count = presentation.Slides.Count;
        if (number < 1 || number > count)
            throw new SlideDeckException($"There's no slide {number}; the deck has {count}.");
        return presentation.Slides.Item(number);
    }

    /// <summary>
    /// Returns null when PowerPoint has no view to ask, such as no active window, so the whole read
    /// doesn't fail.
    /// </summary>
    private static int? Current(dynamic presentation)
    {
        try
        {
            if ((int)presentation.SlideShowWindows.Count > 0)
                return (int)presentation.SlideShowWindow.View.CurrentShowPosition;
            return (int)presentation.Application.ActiveWindow.View.Slide.SlideIndex;
        }
        catch (COMException)
        {
            return null;
        }
    }

    private static string Title(dynamic slide) =>
        (int)slide.Shapes.HasTitle == MsoTrue ? Clean((string)slide.Shapes.Title.TextFrame.TextRange.Text) : "";

    /// <summary>
    /// Bullets are the lines of the first body or object placeholder; a slide with neither has no
    /// bullets.
    /// </summary>
    private static IReadOnlyList<string> Bullets(dynamic slide) =>
        Body(slide) is { } body ? Lines((string)body.TextFrame.TextRange.Text) : Array.Empty<string>();

    private static string Notes(dynamic slide)
    {
        foreach (var shape in slide.NotesPage.Shapes.Placeholders)
            if ((int)shape.PlaceholderFormat.Type == PlaceholderBody)
                return Clean((string)shape.TextFrame.TextRange.Text);
        return "";
    }

    /// <summary>
    /// The first placeholder of either type wins, in the order of the shape collection.
    /// </summary>
    private static dynamic? Body(dynamic slide)
    {
        foreach (var shape in slide.Shapes.Placeholders)
            if ((int)shape.PlaceholderFormat.Type is PlaceholderBody or PlaceholderObject)
                return shape;
        return null;
    }

    private static void Write(dynamic slide, string? title, IReadOnlyList<string>? bullets, string? notes)
    {
        if (title is not null && (int)slide.Shapes.HasTitle == MsoTrue)
            slide.Shapes.Title.TextFrame.TextRange.Text = title;
        if (bullets is not null && Body(slide) is { } body)
            body.TextFrame.TextRange.Text = string.Join("\r", bullets);
        // Notes are written to every body placeholder on the notes page, while Notes reads only
        // the first one.
        if (notes is not null)
            foreach (var shape in slide.NotesPage.Shapes.Placeholders)
                if ((int)shape.PlaceholderFormat.Type == PlaceholderBody)
                    shape.TextFrame.TextRange.Text = notes;
    }

    /// <summary>
    /// Any layout not listed here, including title-and-text, reads as content.
    /// </summary>
    private static string Kind(int layout) => layout switch
    {
        LayoutTitle => "title",
        LayoutSectionHeader => "section",
        LayoutBlank => "blank",
        _ => "content",
    };

    /// <summary>
    /// Splits on paragraph and line breaks, trims each piece and drops empty ones: "A\r\r B \v"
    /// gives ["A", "B"].
    /// </summary>
    private static IReadOnlyList<string> Lines(string text) =>
        text.Split('\r', '\n', '\v').Select(Clean).Where(line => line.Length > 0).ToArray();

    /// <summary>
    /// A vertical tab is PowerPoint's soft line break inside a paragraph; here it becomes a space
    /// before trimming.
    /// </summary>
    private static string Clean(string text) => text.Replace('\v', ' ').Trim();
}
