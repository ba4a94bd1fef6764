using System.Text;
using System.Threading.Channels;

namespace Cortex.Core.Logging;

/// <summary>
/// Appends log lines to a file from a background queue, so a writer never waits on the disk. When
/// the file reaches the rotation size it is moved aside to <c>.1</c> (replacing the older one) and
/// a fresh file begins. A line offered while the queue is full is dropped.
/// </summary>
public sealed class LineLogWriter
{
    private readonly Channel<string> queue;
    private readonly long rotateAtBytes;
    private int pending;

    public LineLogWriter(string filePath, long rotateAtBytes, int capacity)
    {
        FilePath = filePath;
        this.rotateAtBytes = rotateAtBytes;
        queue = Channel.CreateBounded<string>(new BoundedChannelOptions(capacity)
        {
            SingleReader = true,
            FullMode = BoundedChannelFullMode.Wait,
        });
        _ = Task.Run(DrainAsync);
    }

    /// <summary>The log file; it may not exist yet.</summary>
    public string FilePath { get; }

    /// <summary>Queues the line; false when the queue is full and the line was dropped.</summary>
    public bool TryWrite(string line)
    {
        Interlocked.Increment(ref pending);
        if (queue.Writer.TryWrite(line)) return true;
        Interlocked.Decrement(ref pending);
        return false;
    }

    /// <summary>Waits until every queued line is on disk, or <paramref name="within"/> lapses; true when the queue drained.</summary>
    public bool Flush(TimeSpan within) => SpinWait.SpinUntil(() => Volatile.Read(ref pending) == 0, within);

    private async Task DrainAsync()
    {
        var reader = queue.Reader;
        while (await reader.WaitToReadAsync().ConfigureAwait(false))
        {
            var batch = new StringBuilder();
            var count = 0;
            while (reader.TryRead(out var line))
            {
                batch.Append(line).Append('\n');
                count++;
            }
            try
            {
                Append(batch.ToString());
            }
            catch (IOException)
            {
                // The disk refused this batch; the lines are lost, and the next batch tries again.
            }
            catch (UnauthorizedAccessException)
            {
            }
            finally
            {
                Interlocked.Add(ref pending, -count);
            }
        }
    }

    private void Append(string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath))!);
        var file = new FileInfo(FilePath);
        if (file.Exists && file.Length >= rotateAtBytes)
            File.Move(FilePath, FilePath + ".1", overwrite: true);
        File.AppendAllText(FilePath, text, Encoding.UTF8);
    }
}
