namespace Cortex.Core.Screens;

/// <summary>The page a shot shows: its kind and, after a colon, an id (<c>note:abc</c>, <c>search:weather</c>).</summary>
public sealed record ScreenPage(string Kind, string? Id = null)
{
    /// <summary>Kinds the shell acts on rather than shows (going back, the deleted account's sign-out): no shot may name them.</summary>
    public static readonly IReadOnlySet<string> Refused = new HashSet<string>(StringComparer.Ordinal) { "back", "account-deleted" };

    /// <summary>The page a manifest names: the text before the first colon is the kind, the rest the id.</summary>
    public static ScreenPage Parse(string page)
    {
        var colon = page.IndexOf(':');
        return colon < 0 ? new(page) : new(page[..colon], colon + 1 < page.Length ? page[(colon + 1)..] : null);
    }
}
