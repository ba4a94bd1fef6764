/*
 * Checks that JsonSettingsStore falls back instead of throwing: a missing key, a value of another
 * type and a corrupt file all read as the caller's fallback.
 */
using Cortex.Windows.Storage;

namespace Cortex.Tests.Windows;

public sealed class SettingsStoreTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("cortex-settings-").FullName;

    private string File => Path.Combine(folder, "settings.json");

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void A_missing_key_or_a_value_of_another_type_reads_as_the_fallback()
    {
        var settings = new JsonSettingsStore(File);
        settings.Set("ui.text_scale", 1.25);

        Assert.Equal("none", settings.Get("audio.call_output", "none"));
        // A number stored under a key reads as null through SettingsKeyValueStore.GetString and as
        // the false fallback through a bool Get.
        Assert.Null(new SettingsKeyValueStore(settings).GetString("ui.text_scale"));
        Assert.False(settings.Get("ui.text_scale", false));
    }

    [Fact]
    public void A_corrupt_file_reads_as_no_settings_and_the_next_change_writes_a_good_one()
    {
        // The JSON is cut off in the middle of a string.
        System.IO.File.WriteAllText(File, "{ \"audio.call_output\": \"speak");

        var settings = new JsonSettingsStore(File);
        Assert.Equal("default", settings.Get("audio.call_output", "default"));

        // The first Set after a corrupt load rewrites the file as valid JSON, which a fresh store
        // then reads back.
        settings.Set("audio.call_output", "headset");
        Assert.Equal("headset", new JsonSettingsStore(File).Get("audio.call_output", "default"));
    }
}
