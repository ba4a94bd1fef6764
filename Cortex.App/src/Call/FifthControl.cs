namespace Cortex.App.Call;

/// <summary>What the fifth place in the call's control row holds.</summary>
public enum FifthControl
{
    Photo,
    Stop,
    Keyboard,
}
