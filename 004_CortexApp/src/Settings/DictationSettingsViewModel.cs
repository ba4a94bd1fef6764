using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Analytics;

namespace Cortex.App.Settings;

/// <summary>
/// The dictation settings page: the dictation key and its recorder, hands-free taps, and transcript
/// cleanup where the settings offer it. Without settings every row stays hidden.
/// </summary>
public sealed class DictationSettingsViewModel : ObservableObject
{
    private readonly IDesktopControlSettings? settings;
    private readonly IAnalytics analytics;
    private IReadOnlyList<CleanupOption> cleanupOptions = [];
    private IReadOnlyList<CleanupDownloadViewModel> cleanupDownloads = [];
    private CleanupOption? cleanupSelected;

    public DictationSettingsViewModel(IDesktopControlSettings? settings, IAnalytics analytics)
    {
        this.settings = settings;
        this.analytics = analytics;
        // The recorder re-raises the texts that name the keys once a key is taken.
        Keys = settings is null ? null : new TapKeyRecorder(settings, RaiseAll);
    }

    public TapKeyRecorder? Keys { get; }

    public bool DictationKeyEnabled
    {
        get => settings?.DictationKeyEnabled ?? false;
        set
        {
            if (settings is null || settings.DictationKeyEnabled == value) return;
            settings.DictationKeyEnabled = value;
            Raise();
            Raise(nameof(ShowsHandsFree));
        }
    }

    public string DictationKeyInfo => TapKeyCopy.For(settings?.DictationKeyInfo ?? DesktopControlText.DictationKeyInfo, settings?.TapKeyBinding);

    /// <summary>Hands-free is a quick tap of the dictation key, so it shows only while that key is on.</summary>
    public bool ShowsHandsFree => settings?.DictationKeyEnabled == true;

    public bool HandsFreeEnabled
    {
        get => settings?.HandsFreeEnabled ?? false;
        set
        {
            if (settings is null || settings.HandsFreeEnabled == value) return;
            settings.HandsFreeEnabled = value;
            Raise();
        }
    }

    public string HandsFreeInfo => TapKeyCopy.For(DictationText.HandsFreeInfo, settings?.TapKeyBinding);

    // Cleanup: the choices and downloads the settings' cleanup row offers. With none, the section stays hidden.

    public IReadOnlyList<CleanupOption> CleanupOptions => cleanupOptions;

    public bool IsCleanupVisible => CleanupOptions.Count > 0;

    public CleanupOption? CleanupSelected
    {
        get => cleanupSelected;
        set => Set(ref cleanupSelected, value);
    }

    public IReadOnlyList<CleanupDownloadViewModel> CleanupDownloads => cleanupDownloads;

    public bool HasCleanupDownloads => CleanupDownloads.Count > 0;

    public string CleanupStatus => string.Empty;

    public bool HasCleanupStatus => !string.IsNullOrEmpty(CleanupStatus);

    public double CleanupPercent => 0;

    public bool CleanupShowsProgress => false;

    public string CleanupActionLabel => string.Empty;

    public ICommand? CleanupActionCommand => null;

    public bool HasCleanupAction => !string.IsNullOrEmpty(CleanupActionLabel);

    /// <summary>Re-reads everything from the settings, for a page that was away while they changed.</summary>
    public void Refresh() => RaiseAll();
}
