using System.Windows.Input;
using Cortex.App.Shared;

namespace Cortex.App.Settings;

/// <summary>One downloaded cleanup model in the dictation settings, with its remove command.</summary>
public sealed class CleanupDownloadViewModel(CleanupDownload download, Action<CleanupDownload> remove)
{
    public string Label => download.Label;

    public string Detail => download.Detail;

    public string RemoveName => $"{DictationText.CleanupRemove} {download.Label}";

    public ICommand RemoveCommand { get; } = new RelayCommand(() => remove(download));
}
