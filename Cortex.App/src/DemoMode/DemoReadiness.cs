namespace Cortex.App.DemoMode;

/// <summary>Whether the demo front page can promise the tours work here.</summary>
public enum DemoReadiness
{
    NotReady,
    Checking,
    Ready,
}
