/*
 * Checks that LineLogWriter queues lines, writes each with a trailing newline on Flush, and moves
 * a full file aside to a .1 copy.
 */
using Cortex.Core.Logging;

namespace Cortex.Tests.Windows;

public sealed class LineLogWriterTests
{
    [Fact]
    public void Lines_reach_the_file_by_a_flush_and_a_full_file_is_moved_aside()
    {
        var folder = Directory.CreateTempSubdirectory("cortex-log-").FullName;
        try
        {
            // The logs folder doesn't exist yet, so the writer must create it before the first
            // flush.
            var writer = new LineLogWriter(Path.Combine(folder, "logs", "cortex.log"), 10, 16);

            Assert.True(writer.TryWrite("first line"));
            Assert.True(writer.Flush(TimeSpan.FromSeconds(5)));
            Assert.True(writer.TryWrite("second"));
            Assert.True(writer.Flush(TimeSpan.FromSeconds(5)));

            // The first flush fills the file. Writing "second" then moves that content to
            // cortex.log.1 and starts a new cortex.log.
            Assert.Equal("first line\n", File.ReadAllText(writer.FilePath + ".1"));
            Assert.Equal("second\n", File.ReadAllText(writer.FilePath));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
