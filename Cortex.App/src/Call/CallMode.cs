namespace Cortex.App.Call;

/// <summary>A mode a live call can be in, each shown as a pill.</summary>
public enum CallMode
{
    Dictating,
    Translating,
    Desktop,
    Coding,
    Reconnecting,
}
