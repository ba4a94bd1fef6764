using System.Globalization;

namespace Cortex.Core.Features;

/// <summary>The server's timestamps: ISO 8601 text on the wire, <see cref="DateTimeOffset"/> in the app.</summary>
public static class WireTimestamp
{
    /// <summary>The moment a wire timestamp names, or null when it is missing or not a timestamp.</summary>
    public static DateTimeOffset? Parse(string? text)
        => DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var at) ? at : null;

    /// <summary>A moment as the server writes it, round-trippable ISO 8601.</summary>
    public static string Iso(DateTimeOffset moment) => moment.ToString("o", CultureInfo.InvariantCulture);
}
