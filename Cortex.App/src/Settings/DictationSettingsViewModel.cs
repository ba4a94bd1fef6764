using System.Windows.Input;
using Cortex.App.Shared;
using Cortex.Core.Analytics;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Wire.Analytics;

namespace Cortex.App.Settings;

/// <summary>
/// The dictation settings page: the dictation key and its recorder, hands-free taps, and the transcript
/// cleanup the settings' cleanup row offers, with the local models downloaded for it and the chosen model's download.
/// Without settings every row stays hidden.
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
        // A download moves on another thread; its news is shown on the thread the page was built on.
        var ui = SynchronizationContext.Current;
        if (settings?.CleanupModel is { } model)
            model.Changed += status => { if (ui is null) Refresh(); else ui.Post(state => Refresh(), null); };
        _ = AskNpuAsync();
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

    /// <summary>Shown where there is a row and something besides Off to choose, or a download to offer for it.</summary>
    public bool IsCleanupVisible => cleanup.Count > 1 || HasCleanupAction;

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

    /// <summary>The models the local model catalog offers that are on this PC, each with its remove.</summary>
    public IReadOnlyList<CleanupDownloadViewModel> CleanupDownloads => settings?.CleanupModelFiles is { } files
        ? LocalModelCatalog.Offers
            .Where(offer => files.IsPresent(offer.Model))
            .Select(offer => new CleanupDownloadViewModel(
                new CleanupDownload(offer.Model.Id, offer.Model.Name, LocalModelText.Size(offer.Model.Bytes)), Remove))
            .ToList()
        : [];

    public bool HasCleanupDownloads => CleanupDownloads.Count > 0;

    /// <summary>Where the chosen model's download stands, while it is not simply on this PC.</summary>
    public string CleanupStatus => settings?.CleanupModel is not { } model ? string.Empty : model.Phase switch
    {
        LocalModelPhase.Missing => $"{model.Selected.Model.Name} is not downloaded. Download it ({LocalModelText.Size(model.Selected.Model.Bytes)}) to tidy on this PC.",
        LocalModelPhase.Checking or LocalModelPhase.Verifying => $"Checking {model.Selected.Model.Name}…",
        LocalModelPhase.Downloading => $"Downloading {model.Selected.Model.Name}…",
        LocalModelPhase.Canceled => $"The download of {model.Selected.Model.Name} stopped.",
        LocalModelPhase.Failed or LocalModelPhase.Corrupt => model.Status.Error ?? "The download failed.",
        _ => string.Empty,
    };

    public bool HasCleanupStatus => !string.IsNullOrEmpty(CleanupStatus);

    public double CleanupPercent => (settings?.CleanupModel?.Fraction ?? 0) * 100;

    public bool CleanupShowsProgress => settings?.CleanupModel?.Phase == LocalModelPhase.Downloading;

    /// <summary>The download's next step; a model on this PC is removed from the list above instead.</summary>
    public string CleanupActionLabel => settings?.CleanupModel is { Action: not OfflineModelAction.Remove } model
        ? model.ActionLabel
        : string.Empty;

    public ICommand? CleanupActionCommand => settings?.CleanupModel is { } model ? new RelayCommand(() => _ = model.Act()) : null;

    public bool HasCleanupAction => !string.IsNullOrEmpty(CleanupActionLabel);

    /// <summary>Re-reads everything from the settings, for a page that was away while they changed.</summary>
    public void Refresh()
    {
        ReadCleanup();
        RaiseAll();
    }

    private void Remove(CleanupDownload download)
    {
        if (settings?.CleanupModelFiles is not { } files) return;
        foreach (var offer in LocalModelCatalog.Offers.Where(offer => offer.Model.Id == download.Key))
        {
            // The chosen model goes through its row, so that the row's download state follows.
            if (settings.CleanupModel is { Action: OfflineModelAction.Remove } row && row.Selected == offer) _ = row.Act();
            else files.Remove(offer.Model);
        }
        Refresh();
    }

    /// <summary>Asks whether the NPU may carry cleanup; once it may, its choices are offered.</summary>
    private async Task AskNpuAsync()
    {
        if (settings?.PushToTalkCleanup is { } row && await row.NpuUsableAsync(CancellationToken.None))
            Refresh();
    }

    private void ReadCleanup() =>
        cleanup = settings?.PushToTalkCleanup?.Offered
            .Select(offer => (new CleanupOption(Value(offer.Choice), offer.Label), offer.Choice))
            .ToList() ?? [];

    private static string Value(PushToTalkCleanupChoice choice) =>
        choice.ModelId is { } id ? $"{choice.Device.ToString().ToLowerInvariant()}:{id}" : "off";
}
