namespace Cortex.Wire.Desktop;

/// <summary>Which model the browser agent drives a task with.</summary>
public enum BrowserTaskModel
{
    Fast,
    Thorough,
}
