namespace Cortex.App.Shell;

/// <summary>The account menu's words.</summary>
public static class AccountMenu
{
    /// <summary>
    /// The letters an avatar shows for a name: the first letter of its first and last words,
    /// upper-cased ("Priya Shah" gives "PS", "Priya" gives "P"); "?" for a blank name.
    /// </summary>
    public static string Initials(string name)
    {
        var words = name.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "?";
        var first = char.ToUpperInvariant(words[0][0]).ToString();
        return words.Length == 1 ? first : first + char.ToUpperInvariant(words[^1][0]);
    }
}
