/*
 * Checks how the Studio window's stored on or off choice meets an environment override, and how
 * tour targets print and parse.
 */
using Cortex.App.Shell.Studio;
using Cortex.App.Shell.Studio.Tour;
using Cortex.Core.Desktop;

namespace Cortex.Tests.Studio;

public class StudioWindowTests
{

    [Fact]
    public void Stored_choice_opens_narrow_unless_the_environment_says_otherwise()
    {
        var store = new MemoryStore();
        // With no environment value, the stored "0" turns the Studio window off.
        store.SetString(StudioWindow.DefaultsKey, "0");

        StudioWindow.Read(store, environment: null);
        Assert.True(StudioWindow.IsOff);

        // Surrounding spaces and case are ignored, and a switch value in the environment overrides
        // the stored choice.
        StudioWindow.Read(store, environment: " TRUE ");
        Assert.True(StudioWindow.IsOn);

        // An environment value that is not a switch leaves the stored choice in charge.
        Assert.False(StudioWindow.Resolve("0", "yes"));
        // With nothing stored and nothing in the environment, it is on.
        Assert.True(StudioWindow.Resolve(null, null));
    }

    [Fact]
    public void Tour_targets_round_trip_through_their_manifest_names()
    {
        var nav = StudioTourTarget.Nav(StudioPage.Voice);
        Assert.Equal("nav:voice", nav.ToString());
        // Printed names are the lowercase kind and page. Parse ignores case and gives null for an
        // unknown page.
        Assert.Equal(nav, StudioTourTarget.Parse("Nav:Voice"));
        Assert.Equal("headerAccessory:modesandkeys", StudioTourTarget.HeaderAccessory(StudioPage.ModesAndKeys).ToString());
        Assert.Equal(StudioTourTarget.VoiceHearIt, StudioTourTarget.Parse("voiceHearIt"));
        Assert.Null(StudioTourTarget.Parse("nav:nowhere"));
    }
}
