namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>Where the latest start or stop of the voice runtime has got to.</summary>
public enum VoiceRuntimeStep
{
    /// <summary>Waiting for the speech server to answer before starting.</summary>
    Waiting,
    /// <summary>The runtime's start is running.</summary>
    Starting,
    /// <summary>It started and answers.</summary>
    Started,
    /// <summary>Something else already answers at its address, so it was not started.</summary>
    Elsewhere,
    /// <summary>It is being stopped.</summary>
    Stopping,
    /// <summary>The start ended without the runtime answering; see the store's failure.</summary>
    Finished,
}
