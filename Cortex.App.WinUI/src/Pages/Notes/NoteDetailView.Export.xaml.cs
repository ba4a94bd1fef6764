/*
 * Exports the shown meeting as Markdown through a save dialog, and opens the links of action rows.
 * Export first asks the view model for a file, lets the user choose a path, then hands that path
 * back to the view model; any exception is logged and reported to the view model.
 */
using System;
using System.IO;
using Cortex.App.Composition;
using Cortex.Wire.Meetings;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// Meeting notes view: summary or transcript.
/// </summary>
public sealed partial class NoteDetailView : UserControl
{
    public NoteDetailView() => InitializeComponent();

    private async void ExportMeeting_Click(object sender, RoutedEventArgs e)
    {
        var file = ViewModel.Export(MeetingExportFormat.Markdown);
        // Stops when there is nothing to export or no hosting window, since the picker needs that
        // window's AppWindowId.
        if (file is null || XamlRoot?.ContentIslandEnvironment is not { } environment)
        {
            return;
        }

        try
        {
            var picker = new Microsoft.Windows.Storage.Pickers.FileSavePicker(environment.AppWindowId)
            {
                SuggestedFileName = Path.GetFileNameWithoutExtension(file.FileName),
                SuggestedStartLocation = Microsoft.Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary,
                DefaultFileExtension = ".md",
                ShowOverwritePrompt = true,
            };
            picker.FileTypeChoices.Add("Markdown", new[] { ".md" });
            picker.FileTypeChoices.Add("Text", new[] { ".txt" });
            var save = await picker.PickSaveFileAsync();
            // A cancelled dialog or an empty path ends quietly, with no log entry.
            if (save is null || string.IsNullOrEmpty(save.Path))
            {
                return;
            }

            await ViewModel.SaveExportAsync(save.Path);
            // Logs only the chosen extension, lowercased without its dot, so "Notes.MD" logs
            // format=md.
            AppLog.Write($"[notes] export outcome=saved format={Path.GetExtension(save.Path).TrimStart('.').ToLowerInvariant()}");
        }
        catch (Exception ex)
        {
            AppLog.Write($"[notes] export outcome=failed error={ex.GetType().Name} hr=0x{ex.HResult:x8}");
            ViewModel.ExportFailed();
        }
    }

    private async void Action_Click(object sender, RoutedEventArgs e)
    {
        // Only rows with a non-null Link launch anything.
        if (sender is FrameworkElement { DataContext: NoteActionRow { Link: { } link } })
        {
            await global::Windows.System.Launcher.LaunchUriAsync(link);
        }
    }
}
