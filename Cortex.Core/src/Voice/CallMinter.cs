namespace Cortex.Core.Voice;

/// <summary>
/// The call's minter: the API's, asking the service to classify the call on this PC while the
/// predicate, read again at each mint, says so.
/// </summary>
public sealed class CallMinter(Func<bool> classifyLocally, SessionMinter minter) : ICallMinter
{
    public Task<MintedSession> MintAsync(string purpose, CancellationToken ct) =>
        minter.MintAsync(purpose, new Dictionary<string, object?> { ["local_classification"] = classifyLocally() }, ct);
}
