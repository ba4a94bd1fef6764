namespace Cortex.Core.CallKey;

/// <summary>Which key each tap job is on.</summary>
public sealed record TapKeyBinding(BoundKey Listen, BoundKey Dictation, BoundKey Send)
{
    /// <summary>The key a job is on.</summary>
    public BoundKey KeyOf(TapKey role) => role switch
    {
        TapKey.Listen => Listen,
        TapKey.Dictation => Dictation,
        _ => Send,
    };

    /// <summary>This binding with one job moved to another key.</summary>
    public TapKeyBinding With(TapKey role, BoundKey key) => role switch
    {
        TapKey.Listen => this with { Listen = key },
        TapKey.Dictation => this with { Dictation = key },
        _ => this with { Send = key },
    };
}
