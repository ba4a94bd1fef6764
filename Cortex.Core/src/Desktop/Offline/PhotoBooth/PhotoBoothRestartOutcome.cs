namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>How a run of the speech server's restart script went.</summary>
public enum PhotoBoothRestartOutcome
{
    /// <summary>The script ran and exited cleanly (and, once waited on, the server answered).</summary>
    Ran,

    /// <summary>The script could not start, exited with an error or ran too long.</summary>
    Failed,

    /// <summary>The script ran, but the speech server did not answer in time afterwards.</summary>
    DidNotAnswer,
}
