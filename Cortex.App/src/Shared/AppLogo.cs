namespace Cortex.App.Shared;

/// <summary>
/// The art for a connected app: its own icon when the server gives one, otherwise the bundled art
/// for its <see cref="Key"/>, otherwise its <see cref="Monogram"/>.
/// </summary>
public sealed record AppLogo(string Name, string Key, string? IconUrl)
{
    /// <summary>The app's first letter, upper case; "?" for a blank name.</summary>
    public string Monogram => Name.Trim() is { Length: > 0 } name ? char.ToUpperInvariant(name[0]).ToString() : "?";

    /// <summary>
    /// A connector's logo. The key is its provider slug, else the last part of its URN
    /// (<c>urn:cortex:connector:gmail</c> gives <c>gmail</c>), else its id.
    /// </summary>
    public static AppLogo ForConnector(string name, string? providerSlug, string? urn, string id, string? iconUrl)
    {
        var key = !string.IsNullOrWhiteSpace(providerSlug) ? providerSlug
            : urn?.Split(':', StringSplitOptions.RemoveEmptyEntries).LastOrDefault() is { Length: > 0 } last ? last
            : id;
        return new AppLogo(name, key.ToLowerInvariant(), string.IsNullOrWhiteSpace(iconUrl) ? null : iconUrl);
    }
}
