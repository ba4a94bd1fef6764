using Cortex.Core.Notifications;
using Cortex.Wire.Voice;

namespace Cortex.App.Shared;

/// <summary>
/// The app's cortex: links: <c>cortex://call?mode=dictate</c> starts a call, and
/// <c>cortex://kind/id</c> opens a place in the shell, such as <c>cortex://job/42</c>.
/// </summary>
public static class CortexLinks
{
    public const string Scheme = "cortex";

    /// <summary>The host a connector's sign-in comes back to.</summary>
    public const string ConnectorCallbackHost = "connector-callback";

    private const string CallHost = "call";

    /// <summary>The link a notification opens.</summary>
    public static Uri For(NotificationLink link) => new(link.Kind switch
    {
        NotificationLinkKind.Job => Place("job", link.Id),
        NotificationLinkKind.Approvals => Place("approvals", link.Id),
        NotificationLinkKind.Briefing => Place("briefing", link.Id),
        NotificationLinkKind.Note => Place("note", link.Id),
        NotificationLinkKind.Meeting => Place("meeting", null),
        _ => Place("recent", link.Id),
    });

    /// <summary>
    /// The call a link asks for, or null when it is not a call link. An unknown mode reads as not
    /// known; no mode is a plain talk.
    /// </summary>
    public static CortexCallLink Call(Uri link)
    {
        if (!IsCortex(link) || !string.Equals(link.Host, CallHost, StringComparison.OrdinalIgnoreCase))
            return null;
        var mode = Query(link, "mode");
        if (string.IsNullOrEmpty(mode)) return new CortexCallLink(true, null);
        return Enum.TryParse<CallStartMode>(mode, ignoreCase: true, out var known) && Enum.IsDefined(known)
            ? new CortexCallLink(true, known)
            : new CortexCallLink(false, null);
    }

    /// <summary>
    /// The place a link opens: its host as the kind and its first path part as the id. Null for a
    /// link that is not cortex:, or that names no place.
    /// </summary>
    public static NavTarget Route(Uri link)
    {
        if (!IsCortex(link) || link.Host.Length == 0) return null;
        var id = link.AbsolutePath.Trim('/').Split('/')[0];
        return new NavTarget(link.Host.ToLowerInvariant(), id.Length > 0 ? Uri.UnescapeDataString(id) : null);
    }

    /// <summary>What kind of push a link came from, for the analytics line: its host, or "unknown".</summary>
    public static string PushKind(Uri link) =>
        IsCortex(link) && link.Host.Length > 0 ? link.Host.ToLowerInvariant() : "unknown";

    private static bool IsCortex(Uri link) =>
        link is { IsAbsoluteUri: true } && string.Equals(link.Scheme, Scheme, StringComparison.OrdinalIgnoreCase);

    private static string Place(string kind, string id) =>
        $"{Scheme}://{kind}" + (id is null ? "" : "/" + Uri.EscapeDataString(id));

    private static string Query(Uri link, string name) =>
        link.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(part => part.Split('=', 2))
            .Where(pair => pair[0] == name)
            .Select(pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "")
            .FirstOrDefault();
}
