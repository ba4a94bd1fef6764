namespace Cortex.Core.Voice.LocalAgent;

/// <summary>
/// A voice socket that first checks that the local voice agent answers, hands the check to whoever
/// keeps it, and connects only when the agent is ready; otherwise the connect fails with what the
/// check found. Everything else goes straight to the socket it wraps.
/// </summary>
public sealed class ReadyRuntimeSocket(
    IVoiceSocket inner,
    Func<CancellationToken, Task<LocalAgentCheckResult>> check,
    Action<LocalAgentCheckResult> heard,
    Action<string> log) : IVoiceSocket
{
    public event Action<string>? TextReceived
    {
        add => inner.TextReceived += value;
        remove => inner.TextReceived -= value;
    }

    public event Action<byte[]>? BinaryReceived
    {
        add => inner.BinaryReceived += value;
        remove => inner.BinaryReceived -= value;
    }

    public event Action<string?>? Closed
    {
        add => inner.Closed += value;
        remove => inner.Closed -= value;
    }

    public async Task ConnectAsync(Uri url, IReadOnlyDictionary<string, string> headers, CancellationToken ct)
    {
        var result = await check(ct).ConfigureAwait(false);
        heard(result);
        if (!result.IsReady)
        {
            log($"[talk] runtime not ready verdict={result.Verdict} detail={result.Detail}");
            throw new InvalidOperationException($"The voice runtime is not ready ({result.Verdict}): {result.Detail}");
        }
        await inner.ConnectAsync(url, headers, ct).ConfigureAwait(false);
    }

    public Task SendTextAsync(string text, CancellationToken ct = default) => inner.SendTextAsync(text, ct);

    public Task SendBinaryAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct = default) => inner.SendBinaryAsync(bytes, ct);

    public Task CloseAsync() => inner.CloseAsync();

    public ValueTask DisposeAsync() => inner.DisposeAsync();
}
