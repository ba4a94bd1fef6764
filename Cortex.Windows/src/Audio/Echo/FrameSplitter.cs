namespace Cortex.Windows.Audio.Echo;

/// <summary>Cuts a stream of bytes handed over in any sizes into fixed-size frames, keeping the remainder.</summary>
public sealed class FrameSplitter(int frameBytes)
{
    private readonly List<byte> pending = [];

    /// <summary>The whole frames now complete, in order.</summary>
    public IReadOnlyList<byte[]> Take(ReadOnlySpan<byte> bytes)
    {
        foreach (var b in bytes)
            pending.Add(b);
        var frames = new List<byte[]>();
        while (pending.Count >= frameBytes)
        {
            frames.Add(pending.GetRange(0, frameBytes).ToArray());
            pending.RemoveRange(0, frameBytes);
        }
        return frames;
    }
}
