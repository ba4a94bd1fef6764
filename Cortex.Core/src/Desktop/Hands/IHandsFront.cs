namespace Cortex.Core.Desktop.Hands;

/// <summary>What is in front on the desktop.</summary>
public interface IHandsFront
{
    /// <summary>The process name of the front window's app; null when nothing is in front.</summary>
    string? FrontApp();
}
