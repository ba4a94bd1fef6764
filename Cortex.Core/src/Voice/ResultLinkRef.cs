namespace Cortex.Core.Voice;

/// <summary>A result the call links to in the browser: its address, its label, and an optional detail (where it lives).</summary>
public sealed record ResultLinkRef(Uri Url, string Label, string Detail)
{
    /// <summary>A link from its address as text.</summary>
    public static ResultLinkRef Of(string url, string label, string detail) => new(new Uri(url), label, detail);
}
