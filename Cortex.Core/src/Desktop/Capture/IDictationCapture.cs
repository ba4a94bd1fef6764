namespace Cortex.Core.Desktop.Capture;

/// <summary>A dictation capture as a desktop step sees it: whether it is going, and how to end it.</summary>
public interface IDictationCapture
{
    /// <summary>A capture is running or starting.</summary>
    bool IsActiveOrStarting { get; }

    /// <summary>Ends the capture because the call (or a step in it) takes over.</summary>
    void EndForCall();
}
