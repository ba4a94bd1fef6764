/*
 * Checks event mode settings read straight from the store: a stored true does not turn on Starts,
 * an empty restart script reads as null, and turning Starts off writes 0.
 */
using Cortex.App.Settings;

namespace Cortex.Tests.PhotoBooth;

public class PhotoBoothEventSettingsTests
{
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
