namespace Cortex.Wire;

/// <summary>The client a session starts from, as the service spells it.</summary>
public enum ClientPlatform
{
    WINDOWS,
}
