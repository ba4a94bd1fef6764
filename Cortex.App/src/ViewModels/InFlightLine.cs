using Cortex.App.Shared;

namespace Cortex.App.ViewModels;

/// <summary>
/// One line still being heard. It keeps its place while its words move on, so the page updates
/// the line rather than replacing it.
/// </summary>
public sealed class InFlightLine(TranscriptEntry entry) : ObservableObject
{
    private TranscriptEntry _entry = entry;

    /// <summary>The line's id, which stays as its words change.</summary>
    public string Id => _entry.Id;

    /// <summary>The line as heard so far.</summary>
    public TranscriptEntry Entry
    {
        get => _entry;
        set => Set(ref _entry, value);
    }
}
