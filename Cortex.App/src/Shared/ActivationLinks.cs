namespace Cortex.App.Shared;

/// <summary>Sorts the arguments the app was launched or activated with.</summary>
public static class ActivationLinks
{
    /// <summary>
    /// A cortex: link whose host is <see cref="CortexLinks.ConnectorCallbackHost"/> is a
    /// connector's callback, any other cortex: link is one to route, and anything else is
    /// nothing; <paramref name="link"/> is the parsed link, or null for nothing.
    /// </summary>
    public static ActivationLinkKind Classify(string arg, out Uri link)
    {
        if (!Uri.TryCreate(arg?.Trim(), UriKind.Absolute, out link)
            || !string.Equals(link.Scheme, CortexLinks.Scheme, StringComparison.OrdinalIgnoreCase))
        {
            link = null;
            return ActivationLinkKind.None;
        }
        return string.Equals(link.Host, CortexLinks.ConnectorCallbackHost, StringComparison.OrdinalIgnoreCase)
            ? ActivationLinkKind.ConnectorCallback
            : ActivationLinkKind.CortexLink;
    }
}
