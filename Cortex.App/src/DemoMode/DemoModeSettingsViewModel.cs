/*
 * Backs demo mode's settings card with fixed title and caption text, plus a resume flag that reads
 * and writes straight through to the store. The constructor subscribes to the store's change
 * events and re-raises them under this class's own property names, so a bound card stays current.
 */
namespace Cortex.App.DemoMode;

using System.ComponentModel;
using Cortex.App.Shared;

/// <summary>The app-level settings block for demo mode.</summary>
public sealed class DemoModeSettingsViewModel : ObservableObject
{
    private readonly DemoModeStore store;

    public DemoModeSettingsViewModel(DemoModeStore store)
    {
        this.store = store;
        store.PropertyChanged += OnStoreChanged;
    }

    /// <remarks>
    /// Mirrored from the store so the settings card can hide itself where demo mode can't start.
    /// </remarks>
    public bool IsOffered => store.CanStart;

    public string Title => "Demo mode";

    public string Caption =>
        "For a booth: the app opens only Home and a Settings page for the microphone, speaker and keys, so visitors can try the tours but can't reach your other settings or your accounts. Start it from the first slide on Home. To leave, press and hold the exit button at the foot of the sidebar for 3 seconds.";

    public string ResumeTitle => "Back in demo mode after a restart";

    public string ResumeCaption =>
        "If the laptop restarts or the app closes, it opens straight into demo mode again.";

    public bool Resumes
    {
        get => store.Resumes;
        set => store.Resumes = value;
    }

    private void OnStoreChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only Resumes and CanStart map to properties here; any other store change, or a null
        // name, matches no case and raises nothing.
        switch (e.PropertyName)
        {
            case nameof(DemoModeStore.Resumes): Raise(nameof(Resumes)); break;
            case nameof(DemoModeStore.CanStart): Raise(nameof(IsOffered)); break;
        }
    }
}
