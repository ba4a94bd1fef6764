namespace Cortex.App.Island;

/// <summary>The card for a connect request waiting on the person.</summary>
public static class IslandConnectCards
{
    /// <summary>Asks to connect the app, saying where the connect will happen; Not now stops asking.</summary>
    public static IslandCardModel Model(IslandConnectRequest request, IslandConnectRoute route, Action connect, Action stopAsking)
    {
        var bar = new IslandCardBar(IslandCardSkin.Cortex, "On-Device assistant for OEMs", $"Connect {request.Label}?", null,
            stopAsking, "Not now") { Mark = IslandCardMark.Plugin, NamesClose = true };
        var where = route switch
        {
            IslandConnectRoute.App => $"Opens Connected apps to connect {request.Label}.",
            IslandConnectRoute.Browser browser => $"Opens {browser.Url.Host} in your browser to connect {request.Label}.",
            _ => string.Empty,
        };
        return new IslandCardModel("waiting-connect-" + request.Url, bar,
            [new IslandCardLine("detail", where, IslandCardLineStyle.Paragraph, IslandCardGlyph.None, 3, null, false)],
            null, new IslandCardAction("Connect", true, connect))
        {
            Announcement = $"Connect {request.Label}? {where}",
        };
    }
}
