namespace Cortex.App.Composition;

/// <summary>Where the island sends a call or a show request: the island itself, or the main window.</summary>
public interface IIslandHost
{
    /// <summary>Brings the host up.</summary>
    void Show();

    /// <summary>Shows the host with the call in front.</summary>
    void PresentCall();
}
