/*
 * Tests TapKeyRecorder over in-memory settings. A pressed free key is bound to the role being
 * recorded, the bind callback runs for each change, and reset restores the defaults. A key with a
 * system use waits for Use anyway. Esc, or the key named as the same key, binds nothing. A key
 * held by another role is warned about.
 */
using Cortex.App.Settings;
using Cortex.Core.CallKey;

namespace Cortex.Tests.DesktopControl;

public class TapKeyRecorderTests
{
    private static readonly BoundKey F8 = new("test", 8, "F8");

    [Fact]
    public void A_free_key_is_bound_to_the_role_being_recorded_and_reset_brings_the_defaults_back()
    {
        var settings = new InMemoryDesktopControlSettings();
        var bound = 0;
        var keys = new TapKeyRecorder(settings, () => bound++);

        // This starts recording the call key and marks the settings as recording, so the text
        // turns into a prompt.
        keys.ChangeCallKeyCommand.Execute(null);
        Assert.Equal("Press a key…", keys.CallKeyText);
        Assert.True(settings.IsRecordingTapKey);

        keys.Pressed(F8);

        Assert.Equal("F8", keys.CallKeyText);
        Assert.Null(keys.Recording);
        Assert.False(settings.IsRecordingTapKey);
        Assert.True(keys.CanReset);
        // TapKeyCopy swaps the default key's label in the sentence for the bound key's label.
        Assert.Equal("Tap F8 on its own", TapKeyCopy.For("Tap Right Ctrl on its own", settings.TapKeyBinding));

        keys.ResetCommand.Execute(null);
        Assert.Equal("Right Ctrl", keys.CallKeyText);
        // The callback ran once for the F8 bind and once for the reset.
        Assert.Equal(2, bound);
    }

    [Fact]
    public void A_key_with_warnings_waits_for_use_anyway_and_escape_or_the_same_key_binds_nothing()
    {
        var settings = new InMemoryDesktopControlSettings();
        // A system use for F8's code makes the press stop at a warning and a prompt instead of
        // binding.
        settings.SystemUses[F8.Code] = "opens the Game Bar";
        var keys = new TapKeyRecorder(settings, () => { });

        keys.Start(TapKey.Dictation);
        keys.Pressed(F8);
        Assert.True(keys.HasWarnings);
        Assert.Equal("F8 also opens the Game Bar.", keys.Warnings);
        Assert.Equal("F8 for the dictation key?", keys.Prompt);
        Assert.Equal("Right Alt", settings.TapKeyBinding.Dictation.Label);

        keys.UseAnywayCommand.Execute(null);
        Assert.Equal("F8", settings.TapKeyBinding.Dictation.Label);

        keys.Start(TapKey.Send);
        // Both the Esc press and the Right Shift press end recording and leave Send at its
        // default.
        keys.Pressed(new BoundKey("test", 27, "Esc"));
        keys.Start(TapKey.Send);
        keys.Pressed(new BoundKey("test", 3, "Right Shift"));
        Assert.Null(keys.Recording);
        Assert.Equal(InMemoryDesktopControlSettings.DefaultTapKeys.Send, settings.TapKeyBinding.Send);

        // A key another role already has is warned about, not taken.
        keys.Start(TapKey.Listen);
        keys.Pressed(F8);
        Assert.Contains("F8 is already the dictation key.", keys.Warnings);
    }
}
