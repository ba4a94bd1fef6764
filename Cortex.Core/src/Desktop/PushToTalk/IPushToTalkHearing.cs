namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>One press's hearing: microphone audio goes in, the words heard so far come out, and
/// finishing hands back everything heard.</summary>
public interface IPushToTalkHearing : IAsyncDisposable
{
    /// <summary>Raised with all the words heard so far, from the hearing's own thread.</summary>
    event Action<string>? Heard;

    /// <summary>Sends one frame of 16 kHz mono 16-bit PCM.</summary>
    void Send(ReadOnlyMemory<byte> pcm);

    /// <summary>Says no more audio is coming and waits for the last words: all the words heard.</summary>
    Task<string> FinishAsync(CancellationToken ct);
}
