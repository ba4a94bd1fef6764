namespace Cortex.App.Shared;

/// <summary>What a launch argument is: nothing to act on, a cortex: link, or a connector's sign-in callback.</summary>
public enum ActivationLinkKind
{
    None,
    CortexLink,
    ConnectorCallback,

    /// <summary>A cortex: link, as the launch counts it.</summary>
    Protocol = CortexLink,
}
