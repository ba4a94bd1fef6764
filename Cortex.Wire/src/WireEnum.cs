using System.Text;

namespace Cortex.Wire;

/// <summary>
/// An enum's values as the wire spells them: the member name in snake case
/// (<c>MeetingNotesKind.Recording</c> is <c>recording</c>).
/// </summary>
public static class WireEnum<T> where T : struct, Enum
{
    /// <summary>The wire name of a value.</summary>
    public static string Name(T value)
    {
        var name = value.ToString();
        var text = new StringBuilder(name.Length + 4);
        for (var i = 0; i < name.Length; i++)
        {
            if (char.IsUpper(name[i]) && i > 0) text.Append('_');
            text.Append(char.ToLowerInvariant(name[i]));
        }
        return text.ToString();
    }

    /// <summary>The value a wire name spells, or null when it is missing or names none.</summary>
    public static T? Parse(string? wire)
    {
        if (string.IsNullOrWhiteSpace(wire)) return null;
        foreach (var value in Enum.GetValues<T>())
        {
            if (string.Equals(Name(value), wire.Trim(), StringComparison.OrdinalIgnoreCase))
                return value;
        }
        return null;
    }
}
