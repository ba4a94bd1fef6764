using Cortex.App.Settings;

namespace Cortex.Tests.PhotoBooth;

public class PhotoBoothEventSettingsTests
{
    [Fact]
    public void Event_settings_are_saved_and_read_back()
    {
        var store = new MemoryStore();
        int starts = 0;
        var settings = new PhotoBoothEventSettingsViewModel(store, () => starts++);

        settings.Starts = true;
        settings.RestartScript = @"C:\booth\restart.cmd";
        var reopened = new PhotoBoothEventSettingsViewModel(store, () => { });
        Assert.True(reopened.Starts);
        Assert.True(PhotoBoothEventSettingsViewModel.Saved(store));
        Assert.Equal(@"C:\booth\restart.cmd", reopened.ScriptShown);

        reopened.ClearScriptCommand.Execute(null);
        Assert.False(store.Values.ContainsKey("photo_booth_event_restart_script"));
        Assert.False(settings.HasScript);
        Assert.Equal("None chosen", settings.ScriptShown);

        settings.Refusal = "The camera is in use.";
        settings.StartCommand.Execute(null);
        Assert.Equal(1, starts);
        Assert.False(settings.HasRefusal);
    }

    [Fact]
    public void Only_a_saved_one_starts_event_mode_and_an_empty_script_is_none()
    {
        var store = new MemoryStore();
        var settings = new PhotoBoothEventSettingsViewModel(store, () => { });
        Assert.False(settings.Starts);

        store.SetString("photo_booth_event_starts", "true");
        store.SetString("photo_booth_event_restart_script", "");
        Assert.False(settings.Starts);
        Assert.Null(settings.RestartScript);

        settings.Starts = true;
        settings.Starts = false;
        Assert.Equal("0", store.Values["photo_booth_event_starts"]);
    }
}
