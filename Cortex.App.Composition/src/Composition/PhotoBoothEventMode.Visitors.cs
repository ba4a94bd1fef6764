/*
 * Timing constants for the partial class: a 1 s tick, 500 ms face looks, 10 s between warm-up
 * retries, held starts retried every 2 s for 2 minutes, 30 s memory reads and 2 s answer polls.
 */
namespace Cortex.App.Composition;
using Cortex.Core.Desktop.Offline.PhotoBooth;

public sealed partial class PhotoBoothEventMode
{
    private static readonly TimeSpan TickEvery = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan LookEvery = TimeSpan.FromMilliseconds(500);
    private static readonly TimeSpan WarmAgainEvery = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan HeldRetry = TimeSpan.FromSeconds(2);
    public static readonly TimeSpan HeldMost = TimeSpan.FromMinutes(2);
    private static readonly TimeSpan SpeechServerEvery = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan AnswerCheckEvery = TimeSpan.FromSeconds(2);
}
