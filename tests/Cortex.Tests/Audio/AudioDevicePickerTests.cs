/*
 * Tests the audio device picker against a fake device catalog. The picker builds a menu for each
 * flow from the catalog and the saved choice, saves picks through AudioDeviceChoice, and raises
 * Picked after a pick. Its Refused and Log hooks let a test force a pick to fail and read the
 * one-line outcome the picker writes.
 */
using Cortex.App.Shared.Audio;
using Cortex.Core.Audio.Devices;
using Cortex.Tests.PhotoBooth;

namespace Cortex.Tests.Audio;

public class AudioDevicePickerTests
{
    /// <summary>The platform's sound devices, faked: the catalog is the app's seam onto the OS.</summary>
    private sealed class Devices : IAudioEndpointCatalog
    {
        /// <summary>
        /// The list can be changed, so a test can unplug a device by removing it between reads.
        /// </summary>
        public List<AudioEndpoint> Microphones { get; } = [new("mic-a", "Desk mic"), new("mic-b", "Headset")];

        /// <summary>
        /// Capture lists both microphones and reports the first as the system default. Every other
        /// flow has no devices and no default.
        /// </summary>
        public AudioEndpoints List(AudioFlow flow) => flow == AudioFlow.Capture
            ? new(Microphones, Microphones.FirstOrDefault())
            : new([], null);
    }

    [Fact]
    public void A_picked_microphone_is_saved_and_marked_in_the_menu()
    {
        var devices = new Devices();
        var picker = new AudioDevicePicker(devices, new AudioDeviceChoice(new MemoryStore()));
        var picked = new List<AudioFlow>();
        picker.Picked += picked.Add;

        var menu = picker.Read(AudioFlow.Capture);
        // The first entry stands for the system default and names the device behind it, followed
        // by one entry per device.
        Assert.Equal(["Default (Desk mic)", "Desk mic", "Headset"], menu.Options.Select(option => option.Title));
        // With nothing saved, the default entry is the selected one.
        Assert.Same(menu.Options[0], menu.Selected);

        // The pick passes the device id and the place it came from, here the menu.
        picker.Pick(AudioFlow.Capture, "mic-b", "menu");
        menu = picker.Read(AudioFlow.Capture);
        Assert.Equal([AudioFlow.Capture], picked);
        Assert.Equal("mic-b", picker.Saved(AudioFlow.Microphone));
        // After the pick, the menu marks Headset, and InUse reports the same device.
        Assert.Equal(new AudioDeviceOption("mic-b", "Headset"), menu.Selected);
        Assert.Equal("Headset", menu.InUse!.Name);
    }

    [Fact]
    public void Unplugged_refused_and_repeated_picks_fall_back_or_retry()
    {
        var devices = new Devices();
        var refused = false;
        var lines = new List<string>();
        var picker = new AudioDevicePicker(devices, new AudioDeviceChoice(new MemoryStore()))
        {
            Refused = (_, _) => refused,
            Log = lines.Add,
        };
        var retries = 0;
        picker.RetryRequested += _ => retries++;
        // This first pick saves mic-b, so the next pick of the same id repeats it.
        picker.Pick(AudioFlow.Capture, "mic-b", "menu");

        picker.Pick(AudioFlow.Capture, "mic-b", "menu");
        // Picking the device that is already chosen is logged with outcome=skipped.
        Assert.EndsWith("outcome=skipped", lines[^1]);
        refused = true;
        // While Refused reports true, the menu shows the default entry instead of the saved
        // Headset.
        Assert.Equal("Default (Desk mic)", picker.Read(AudioFlow.Capture).Selected!.Title);
        picker.Pick(AudioFlow.Capture, "mic-b", "menu");
        // Picking again while refused raises RetryRequested once.
        Assert.Equal(1, retries);

        refused = false;
        // Removing Headset unplugs the saved device. The menu then selects the default entry,
        // whose Id is null, and InUse falls back to Desk mic.
        devices.Microphones.RemoveAt(1);
        var unplugged = picker.Read(AudioFlow.Capture);
        Assert.Null(unplugged.Selected!.Id);
        Assert.Equal("Desk mic", unplugged.InUse!.Name);
        // The fake lists nothing for Render, so HasDevices is false.
        Assert.False(picker.Read(AudioFlow.Render).HasDevices);
    }
}
