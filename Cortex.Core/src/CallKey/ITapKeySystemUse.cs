namespace Cortex.Core.CallKey;

/// <summary>What the system or another program already does with a key.</summary>
public interface ITapKeySystemUse
{
    /// <summary>The uses of the key, each a phrase such as "opens the Start menu"; none when it is free.</summary>
    IReadOnlyList<string> UsesOf(BoundKey key, TapKey role);
}
