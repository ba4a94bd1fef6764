/*
 * Keeps the event-mode settings in a key-value store and exposes them as bindable properties.
 * Starts and RestartScript read the store on every get and write through on change, raising every
 * property derived from them, while Refusal is the only value held in memory. Saved reads the
 * event-mode flag without needing an instance.
 */
using Cortex.App.Shared;
using Cortex.Core.Desktop;

namespace Cortex.App.Settings;

/// <summary>
/// Settings for running the photo booth at an event: whether the app opens in
/// event mode, and the script that restarts the speech server between visitors
/// (<c>photo_booth_event_*</c>).
/// </summary>
public sealed class PhotoBoothEventSettingsViewModel : ObservableObject
{
    public PhotoBoothEventSettingsViewModel(IKeyValueStore store, Action start)
    {
        this.store = store;
        // Refusal is cleared before start runs, so a refusal set while start runs is not wiped.
        StartCommand = new RelayCommand(() => { Refusal = null; start(); });
        // Going through the setter removes the stored key and raises the derived properties.
        ClearScriptCommand = new RelayCommand(() => RestartScript = null);
    }

    public string Title => "Photo booth at an event";
    public string StartsTitle => "Open in event mode";
    public string StartsCaption =>
        "Full screen and locked to the booth, every time the app opens.";
    public string StartLabel => "Start event mode";
    public string Caption =>
        "Photos stay on this PC. The event runbook says how staff leave it.";

    public string ScriptTitle => "Speech server restart script";
    public string ScriptCaption =>
        "Between visitors, event mode runs it when the speech server is using "
        + "too much memory or stops answering. Without one, the staff panel only warns.";
    public string BrowseLabel => "Browse";
    public string ClearLabel => "Remove";

    public bool Starts
    {
        // Only the stored string "1" counts as on, so a missing key or any other value reads as
        // off.
        get => Saved(store);
        set
        {
            // An unchanged value skips both the store write and the notification.
            if (value == Starts) { return; }
            store.SetString("photo_booth_event_starts", value ? "1" : "0");
            Raise(nameof(Starts));
        }
    }

    public string? RestartScript
    {
        // An empty stored path reads as null, the same as no key at all.
        get => store.GetString("photo_booth_event_restart_script") is { Length: > 0 } path
            ? path : null;
        set
        {
            if (value == RestartScript) { return; }
            // Null and an empty string both remove the key, so the store never keeps an empty
            // path.
            if (value is { Length: > 0 })
            {
                store.SetString("photo_booth_event_restart_script", value);
            }
            else
            {
                store.Remove("photo_booth_event_restart_script");
            }
            // ScriptShown and HasScript are computed from RestartScript, so they are raised with
            // it.
            Raise(nameof(RestartScript));
            Raise(nameof(ScriptShown));
            Raise(nameof(HasScript));
        }
    }

    public string ScriptShown => RestartScript ?? "None chosen";
    public bool HasScript => RestartScript is not null;

    private string? refusal;
    public string? Refusal
    {
        get => refusal;
        set
        {
            if (value == refusal) { return; }
            refusal = value;
            Raise(nameof(Refusal));
            // HasRefusal is computed from refusal, so it changes whenever refusal does.
            Raise(nameof(HasRefusal));
        }
    }

    public bool HasRefusal => refusal is not null;

    public RelayCommand StartCommand { get; }
    public RelayCommand ClearScriptCommand { get; }

    /// <summary>Whether event mode is saved as on.</summary>
    public static bool Saved(IKeyValueStore store)
        => store.GetString("photo_booth_event_starts") == "1";

    private readonly IKeyValueStore store;
}
