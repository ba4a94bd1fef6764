using Cortex.Windows.Storage;

namespace Cortex.Tests.Windows;

public sealed class SettingsStoreTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("cortex-settings-").FullName;

    private string File => Path.Combine(folder, "settings.json");

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void Settings_saved_are_read_back_from_the_file_typed_and_as_strings()
    {
        var settings = new JsonSettingsStore(File);
        settings.Set("audio.call_output", "speakers");
        settings.Set("ui.text_scale", 1.25);
        new SettingsKeyValueStore(settings).SetString("photo_booth_camera", "cam-2");

        var reopened = new JsonSettingsStore(File);
        var keys = new SettingsKeyValueStore(reopened);
        Assert.Equal("speakers", reopened.Get<string?>("audio.call_output", null));
        Assert.Equal(1.25, reopened.Get("ui.text_scale", 1.0));
        Assert.Equal("cam-2", keys.GetString("photo_booth_camera"));

        keys.Remove("photo_booth_camera");
        Assert.Null(new SettingsKeyValueStore(new JsonSettingsStore(File)).GetString("photo_booth_camera"));
    }

    [Fact]
    public void A_missing_key_or_a_value_of_another_type_reads_as_the_fallback()
    {
        var settings = new JsonSettingsStore(File);
        settings.Set("ui.text_scale", 1.25);

        Assert.Equal("none", settings.Get("audio.call_output", "none"));
        Assert.Null(new SettingsKeyValueStore(settings).GetString("ui.text_scale"));
        Assert.False(settings.Get("ui.text_scale", false));
    }

    [Fact]
    public void A_corrupt_file_reads_as_no_settings_and_the_next_change_writes_a_good_one()
    {
        System.IO.File.WriteAllText(File, "{ \"audio.call_output\": \"speak");

        var settings = new JsonSettingsStore(File);
        Assert.Equal("default", settings.Get("audio.call_output", "default"));

        settings.Set("audio.call_output", "headset");
        Assert.Equal("headset", new JsonSettingsStore(File).Get("audio.call_output", "default"));
    }
}
