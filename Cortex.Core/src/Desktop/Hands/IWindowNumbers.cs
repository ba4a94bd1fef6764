using Cortex.Core.Desktop.Rung0;

namespace Cortex.Core.Desktop.Hands;

/// <summary>The numbers drawn over the windows on screen (the head's overlay), shown while the assistant
/// asks which window is meant.</summary>
public interface IWindowNumbers
{
    /// <summary>Shows each window's number over it, replacing any shown before.</summary>
    void Show(IReadOnlyList<NumberedWindow> windows);

    /// <summary>Takes the numbers off the screen.</summary>
    void Hide();
}
