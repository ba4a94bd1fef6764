namespace Cortex.Core.Voice;

/// <summary>Mints the voice session a call connects with.</summary>
public interface ICallMinter
{
    Task<MintedSession> MintAsync(string purpose, CancellationToken ct);
}
