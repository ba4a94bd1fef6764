using Cortex.Core.Logging;
using Cortex.Windows.Storage;
using System;
using System.Diagnostics;


namespace Cortex.App.Composition;


/// <summary>
/// Process-wide diagnostic log. Lines go to the Trace listeners and, via a background
/// <see cref="LineLogWriter"/>, to cortex.log in the application's log folder. The file write is
/// queued, so callers on latency-sensitive threads are not stalled by a slow disk.
/// </summary>
public static class AppLog
{
    /// <summary>
    /// Upper bound on how long a flush waits for the queue to drain.
    /// </summary>
    private static readonly TimeSpan ExitFlush = TimeSpan.FromSeconds(2);

    /// <summary>
    /// Size at which the log file is rotated.
    /// </summary>
    public const long RotateAtBytes = 5L * 1024 * 1024;

    private static readonly LineLogWriter Writer = Open();

    /// <summary>
    /// Absolute path to the log file; it may not exist yet.
    /// </summary>
    public static string Path => Writer.FilePath;

    /// <summary>
    /// Observer of each line, raised on the thread that called <see cref="Write"/>, so a handler
    /// must do its own synchronisation. <b>The line is untrusted input.</b>
    /// </summary>
    public static Action<string>? Seen { get; set; }

    /// <summary>
    /// Stamps and records <paramref name="line"/>. Callable from any thread or process-exit
    /// handler; the file write is queued off the caller.
    /// </summary>
    public static void Write(string line)
    {
        // Local time to the millisecond, so stamps can repeat or go backwards across clock
        // changes.
        string stamped = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {line}";
        Trace.WriteLine(stamped);
        Writer.TryWrite(stamped);
        // Observers get the line without its timestamp. A handler that throws reaches the caller,
        // but only after the line has already gone to trace and the file queue.
        Seen?.Invoke(line);
    }

    /// <summary>
    /// Blocks until the queue is empty or the flush bound lapses. Call on a clean shutdown so a
    /// fatal exception is not lost to a queue that had not drained.
    /// </summary>
    public static bool Flush() => Writer.Flush(ExitFlush);

    /// <summary>
    /// Opens the log writer and hooks the process-exit events so queued lines are flushed.
    /// </summary>
    private static LineLogWriter Open()
    {
        // Rotation happens at 5,242,880 bytes.
        LineLogWriter writer = new(System.IO.Path.Combine(CortexPaths.Logs, "cortex.log"), RotateAtBytes, 4096);
        // Both hooks capture the local writer and wait at most ExitFlush (two seconds), so
        // shutdown or a crash is delayed by no more than that.
        AppDomain.CurrentDomain.ProcessExit += (_, _) => writer.Flush(ExitFlush);
        AppDomain.CurrentDomain.UnhandledException += (_, _) => writer.Flush(ExitFlush);
        return writer;
    }
}
