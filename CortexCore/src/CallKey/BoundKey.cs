namespace Cortex.Core.CallKey;

/// <summary>
/// One physical key as a platform reports it: the platform's name for its key codes, the code,
/// and the name a person reads.
/// </summary>
public sealed record BoundKey(string Platform, int Code, string Label)
{
    /// <summary>Whether this is the Escape key, which cancels a recording rather than being bound.</summary>
    public bool IsEscape => Label is "Esc" or "Escape";

    /// <summary>Whether both name the same physical key; the label does not count.</summary>
    public bool IsSameKey(BoundKey other) => Platform == other.Platform && Code == other.Code;
}
