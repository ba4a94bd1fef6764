namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Which of the speech server's processes hold more memory than it should after a while of serving.</summary>
public sealed record PhotoBoothSpeechServerSize(IReadOnlyList<PhotoBoothImpeller> Over)
{
    /// <summary>The private memory, in MB, above which a speech server process counts as bloated.</summary>
    public const long FloorMb = 6 * 1024;

    /// <summary>Whether any process is over the floor.</summary>
    public bool Any => Over.Count > 0;

    /// <summary>The processes over <see cref="FloorMb"/>.</summary>
    public static PhotoBoothSpeechServerSize Of(IEnumerable<PhotoBoothImpeller> impellers) =>
        new(impellers.Where(impeller => impeller.PrivateMb > FloorMb).ToList());
}
