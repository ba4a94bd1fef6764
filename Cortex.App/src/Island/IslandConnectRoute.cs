namespace Cortex.App.Island;

/// <summary>How a connect request is met: in the browser at its address, or through the app's own settings.</summary>
public abstract record IslandConnectRoute
{
    private IslandConnectRoute()
    {
    }

    /// <summary>An app this PC does not know: its page in the browser.</summary>
    public sealed record Browser(Uri Url) : IslandConnectRoute;

    /// <summary>A connector the apps settings know by name.</summary>
    public sealed record App(string Name) : IslandConnectRoute;
}
