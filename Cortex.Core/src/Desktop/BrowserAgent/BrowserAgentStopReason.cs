namespace Cortex.Core.Desktop.BrowserAgent;

/// <summary>Why the browser agent is stopped.</summary>
public enum BrowserAgentStopReason
{
    /// <summary>Desktop control is off, or nobody is signed in.</summary>
    Disabled,
}
