namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>What became of a dictation's words.</summary>
public enum LandingOutcome
{
    /// <summary>Typed into the window.</summary>
    Applied,
    /// <summary>Put on the clipboard instead.</summary>
    Copied,
}
