namespace Cortex.App.WinUI.Bench;

/// <summary>
/// The bench's microphone: each utterance the bench says is heard as speech followed by the quiet
/// that ends an utterance.
/// </summary>
public sealed class BenchMicrophone : PcmMicrophone
{
    /// <summary>How long each utterance's speech lasts.</summary>
    public static readonly TimeSpan Speech = TimeSpan.FromMilliseconds(600);

    /// <summary>The quiet after it, longer than the 800 ms that closes an utterance.</summary>
    public static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(1000);

    /// <summary>Queues one utterance: a tone at speech level, then quiet.</summary>
    public void Utterance()
    {
        var speech = new byte[(int)(Speech.TotalMilliseconds * 32)];
        for (var i = 0; i < speech.Length / 2; i++)
        {
            // 440 Hz at a quarter of full scale.
            var sample = (short)(8192 * Math.Sin(2 * Math.PI * 440 * i / 16_000.0));
            speech[2 * i] = (byte)sample;
            speech[2 * i + 1] = (byte)(sample >> 8);
        }
        Enqueue(speech);
        Enqueue(new byte[(int)(Quiet.TotalMilliseconds * 32)]);
    }
}
