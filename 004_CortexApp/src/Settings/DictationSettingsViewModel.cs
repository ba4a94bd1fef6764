using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Analytics;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Wire.Analytics;

namespace Cortex.App.Settings;

/// <summary>
/// The dictation settings page: the dictation key and its recorder, hands-free taps, and the transcript
/// cleanup the settings' cleanup row offers. Without settings every row stays hidden.
/// </summary>
public sealed class DictationSettingsViewModel : ObservableObject
{
    private readonly IDesktopControlSettings? settings;
    private readonly IAnalytics analytics;
    // The cleanup choices as last read, each with the option the drop-down shows for it.
    private IReadOnlyList<(CleanupOption Option, PushToTalkCleanupChoice Choice)> cleanup = [];

    public DictationSettingsViewModel(IDesktopControlSettings? settings, IAnalytics analytics)
    {
        this.settings = settings;
        this.analytics = analytics;
        // The recorder re-raises the texts that name the keys once a key is taken.
        Keys = settings is null ? null : new TapKeyRecorder(settings, RaiseAll);
        ReadCleanup();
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
            analytics.Track(AnalyticsEvent.SettingChanged,
                AnalyticsProperty.Enum("setting", "hands_free"),
                AnalyticsProperty.Enum("value", value ? "on" : "off"));
            Raise();
        }
    }

    public string HandsFreeInfo => TapKeyCopy.For(DictationText.HandsFreeInfo, settings?.TapKeyBinding);

    /// <summary>Off and each model this PC can tidy with now.</summary>
    public IReadOnlyList<CleanupOption> CleanupOptions => cleanup.Select(entry => entry.Option).ToList();

    /// <summary>Shown where there is a row and something besides Off to choose.</summary>
    public bool IsCleanupVisible => cleanup.Count > 1;

    public CleanupOption? CleanupSelected
    {
        get => settings?.PushToTalkCleanup is { } row
            ? cleanup.FirstOrDefault(entry => entry.Choice == row.Choice).Option
            : null;
        set
        {
            if (settings?.PushToTalkCleanup is not { } row || value is null) return;
            var picked = cleanup.FirstOrDefault(entry => entry.Option == value);
            if (picked.Option is null || picked.Choice == row.Choice) return;
            row.Choose(picked.Choice);
            analytics.Track(AnalyticsEvent.SettingChanged,
                AnalyticsProperty.Enum("setting", "dictation_cleanup"),
                AnalyticsProperty.Enum("value", picked.Choice.Device.ToString().ToLowerInvariant()));
            Raise();
        }
    }

    // Downloads, progress and a download action: the cleanup row offers none of them, so these stay hidden.

    public IReadOnlyList<CleanupDownloadViewModel> CleanupDownloads => [];

    public bool HasCleanupDownloads => CleanupDownloads.Count > 0;

    public string CleanupStatus => string.Empty;

    public bool HasCleanupStatus => !string.IsNullOrEmpty(CleanupStatus);

    public double CleanupPercent => 0;

    public bool CleanupShowsProgress => false;

    public string CleanupActionLabel => string.Empty;

    public ICommand? CleanupActionCommand => null;

    public bool HasCleanupAction => !string.IsNullOrEmpty(CleanupActionLabel);

    /// <summary>Re-reads everything from the settings, for a page that was away while they changed.</summary>
    public void Refresh()
    {
        ReadCleanup();
        RaiseAll();
    }

    private void ReadCleanup() =>
        cleanup = settings?.PushToTalkCleanup?.Offered
            .Select(offer => (new CleanupOption(Value(offer.Choice), offer.Label), offer.Choice))
            .ToList() ?? [];

    private static string Value(PushToTalkCleanupChoice choice) =>
        choice.ModelId is { } id ? $"{choice.Device.ToString().ToLowerInvariant()}:{id}" : "off";
}
