using Cortex.Wire.Meetings;

namespace Cortex.App.Pages.Notes;

public sealed partial class NoteDetailViewModel
{
    /// <summary>Whether a rename is open, of the title or of a speaker.</summary>
    public bool IsEditing => editingTitle || editingSpeaker is not null;

    /// <summary>The name the export is offered under, without its extension; empty while loading.</summary>
    public string SuggestedFileName =>
        Export(MeetingExportFormat.Markdown) is { } file ? Path.GetFileNameWithoutExtension(file.FileName) : "";

    /// <summary>Writes the export to the path, and says whether it was written and, if not, why.</summary>
    public async Task<(bool Ok, string Failure)> ExportAsync(string path)
    {
        try
        {
            await SaveExportAsync(path).ConfigureAwait(false);
            return (true, "");
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            Post(ExportFailed);
            return (false, NotetakeText.ExportFailed);
        }
    }
}
