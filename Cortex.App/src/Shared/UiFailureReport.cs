namespace Cortex.App.Shared;

using System.Globalization;
using System.Linq;
using System.Text;

/// <summary>
/// Turns a swallowed UI exception into a single log line that locates it.
///
/// Nothing is reported but the source, HResult, type, stack trace and the
/// length of the caller's message. Message text itself is never written: it
/// may carry binding-authored text.
///
/// The exception the handler receives need not be the one that caused the
/// fault, so recent first-chance throws are kept per thread. The newest
/// candidate with the reported HResult is shown in full, and every other
/// candidate is listed with its first frame beside the main trace.
/// </summary>
public static class UiFailureReport
{
    /// <summary>
    /// Number of candidates retained.
    /// </summary>
    public const int ThrowsKept = 4;

    // Per thread, so one thread's throw is never sketched as another
    // thread's cause just because its HResult coincides.
    [ThreadStatic]
    static Queue<ValueTuple<DateTime, Exception>>? throws;

    /// <summary>
    /// Records one first-chance throw. Only the newest
    /// <see cref="ThrowsKept"/> are kept; the oldest is dropped on each
    /// throw past that.
    /// </summary>
    /// <param name="thrown">The first-chance exception to record.</param>
    public static void Thrown(Exception thrown)
    {
        // ThreadStatic fields get no per-thread initializer, so each thread creates its own queue
        // on its first throw.
        var queue = throws ??= new(ThrowsKept);
        // Dropping before enqueueing keeps the count at most ThrowsKept. With 4 kept, the fifth
        // throw drops the first one.
        if (queue.Count == ThrowsKept)
            queue.Dequeue();
        // Local wall-clock time, because it is printed as HH:mm:ss.fff beside the notes' stamps.
        queue.Enqueue((DateTime.Now, thrown));
    }

    // The latest lines that may explain the fault, such as a beat or a
    // stall. Per thread for the same reason as the throws. Number of lines kept.
    public const int NotesKept = 12;
    /// <summary>
    /// Like the throws, this queue is created on each thread's first Note.
    /// </summary>
    [ThreadStatic]
    static Queue<string>? notes;

    public const string PostedWork = "in posted work";

    /// <summary>
    /// Records a line that may explain a later fault - the beat that stopped,
    /// the stall - stamped so the report can say when those lines were.
    /// </summary>
    /// <param name="what">
    /// What to note. Must never carry binding-authored text: it is written
    /// into the same log line as the swallowed exception's deliberately
    /// shaped report.
    /// </param>
    public static void Note(string what)
    {
        // Bounded at NotesKept, so the thirteenth note drops the oldest.
        var queue = notes ??= new(NotesKept);
        if (queue.Count == NotesKept)
            queue.Dequeue();
        // The stamp is added here, so callers pass only the text.
        queue.Enqueue($"{DateTime.Now:HH:mm:ss.fff} {what}");
    }

    /// <summary>
    /// Describes <paramref name="reported"/> with the candidates recorded at
    /// first-chance throw on this thread and the recent notes.
    /// <paramref name="where"/> names where the exception was caught so
    /// one fault's sketch can be told from a neighbour's.
    /// </summary>
    /// <param name="reported">The exception the platform routed to the app.</param>
    /// <param name="message">The thrown shape's own text; may be empty.</param>
    /// <param name="focus">Where input focus was when the fault landed.</param>
    /// <param name="where">Where the exception was caught, to separate sketches.</param>
    /// <returns>Shaped report text for the log.</returns>
    public static string Describe(Exception reported, string? message = null,
        string? focus = null, string? where = null)
        => Describe(
            reported, message,
            (IReadOnlyList<(DateTime When, Exception Thrown)>?) throws?.ToArray() ?? [],
            notes?.ToArray() ?? [],
            focus, where);

    /// <summary>
    /// Describes <paramref name="reported"/> with whatever thrown value is
    /// at hand - a <c>null</c> cause is recorded as such rather than guessed - and the
    /// recent notes. Kept for callers with a single event and no meaningful
    /// ordering between causes.
    /// </summary>
    /// <param name="reported">The swallowed exception; never <c>null</c>.</param>
    /// <param name="message">The thrown value's own message, if it had one.</param>
    /// <param name="thrown">
    /// The exception thought to have caused the reported one; <c>null</c>
    /// when that throw could not be established.
    /// </param>
    /// <param name="recent">The last notable lines, or <c>null</c> for none.</param>
    public static string Describe(Exception reported, string? message,
        Exception? thrown, IReadOnlyList<string>? recent = null)
        => Describe(
            reported, message,
            thrown is null
                ? Array.Empty<(DateTime When, Exception Thrown)>()
                : [(DateTime.Now, thrown)],
            recent ?? Array.Empty<string>(), focus: null);

    /// <summary>
    /// Describes <paramref name="reported"/> with every candidate recorded at
    /// first-chance throw, the closest one picked by the comparison below, and
    /// the notes.
    /// </summary>
    /// <param name="reported">The swallowed exception; never <c>null</c>.</param>
    /// <param name="message">The thrown value's own message, if it had one.</param>
    /// <param name="thrown">
    /// Possible cause per thrown value: the time it was recorded and the value itself.
    /// </param>
    /// <param name="recent">The last notable lines.</param>
    /// <param name="focus">Where input focus was when the fault landed, or <c>null</c>.</param>
    /// <param name="source">Where the exception was caught, so one fault's sketch is told from a neighbour's.</param>
    public static string Describe(
        Exception reported, string? message,
        IReadOnlyList<(DateTime When, Exception Thrown)> thrown,
        IReadOnlyList<string> recent, string? focus, string? source = null)
    {
        // Whether a message other than the exception's own arrived, and its
        // length, is all the log may say. Text is not reproduced: it is
        // binding-authored and may carry credential markup.
        var report = new StringBuilder("[ui] unhandled");
        if (!string.IsNullOrWhiteSpace(source))
            report.Append(' ').Append(source);
        // X8 prints the HResult as eight hex digits, even when it is negative. For example,
        // -2147467259 prints as 80004005.
        report.Append(CultureInfo.InvariantCulture, $" hr=0x{reported.HResult:X8} type={reported.GetType().FullName}");
        // Only the trimmed length is written, never the text. "  abc " gives xaml_chars=3. A
        // message equal to the exception's own Message adds nothing.
        if (!string.IsNullOrWhiteSpace(message) && message != reported.Message)
            report.Append(CultureInfo.InvariantCulture, $" xaml_chars={message.Trim().Length}");
        if (!string.IsNullOrWhiteSpace(focus))
            report.Append(CultureInfo.InvariantCulture, $" focus={focus}");
        report.AppendLine();
        report.Append(Shape(reported));

        // The reported exception may have been recorded at its first-chance
        // throw too. Repeating it as its own "cause" is noise, so it is left
        // out of the candidates.
        var elsewhere = thrown.Where(t => t.Thrown != reported).ToList();
        // Candidates are oldest first, so LastOrDefault picks the newest one with the same
        // HResult.
        var match = elsewhere.LastOrDefault(t => t.Thrown.HResult == reported.HResult);
        // With no match, LastOrDefault returns the default tuple, whose Thrown is null.
        if (match.Thrown is not null)
        {
            report.AppendLine();
            report.Append(CultureInfo.InvariantCulture, $"thrown {match.When:HH:mm:ss.fff}: ").Append(Shape(match.Thrown));
        }
        // Comparison is by reference. When nothing matched, match.Thrown is null, so every
        // remaining candidate is listed.
        foreach (var other in elsewhere.Where(t => t.Thrown != match.Thrown))
        {
            var (when, candidate) = other;
            // Only the first frame is kept. Splitting on '\n' and trimming also drops a trailing
            // '\r'. A candidate with no stack trace gets an empty frame.
            var frame = candidate.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            report.AppendLine().Append(CultureInfo.InvariantCulture,
                $"also thrown {when:HH:mm:ss.fff}: hr=0x{candidate.HResult:X8} {candidate.GetType().Name} {frame}");
        }
        // Notes go out oldest first, in the order they were recorded.
        foreach (var note in recent)
            report.AppendLine().Append("ui: ").Append(note);
        return report.ToString();
    }

    /// <summary>
    /// Type, HResult and stack trace for the exception and each inner one,
    /// never Message: exception messages can carry text that must not be logged.
    /// </summary>
    /// <param name="exception">The exception to shape.</param>
    /// <returns>A shape report safe to log.</returns>
    public static string Shape(Exception exception)
    {
        var report = new StringBuilder();
        // Walks the InnerException chain. outer stays null only for the first step, so only inner
        // steps get the "inner: " prefix.
        for (Exception? step = exception, outer = null; step is not null; outer = step, step = step.InnerException)
        {
            if (outer is not null)
                report.AppendLine().Append("inner: ");
            report.Append(CultureInfo.InvariantCulture, $"hr=0x{step.HResult:X8} {step.GetType().FullName}");
            // A never-thrown exception has no StackTrace, so only its header line is written.
            if (step.StackTrace is { } trace)
                report.AppendLine().Append(trace);
        }
        return report.ToString();
    }
}
