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

    /// <summary>
    /// Reads a stored key, "platform:code:label" such as "windows:165:Right Alt"; null for a
    /// missing value or one not in that shape.
    /// </summary>
    public static BoundKey? Parse(string? stored)
    {
        var parts = (stored ?? "").Split(':', 3);
        return parts.Length == 3 && parts[0].Length > 0 && int.TryParse(parts[1], out var code) && parts[2].Length > 0
            ? new BoundKey(parts[0], code, parts[2])
            : null;
    }
}
