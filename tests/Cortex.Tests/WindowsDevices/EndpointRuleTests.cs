/*
 * Checks how Windows audio endpoints are chosen and read. The call output setting picks a WASAPI
 * role, and a reported default only counts when it is among the listed devices. Microphone use is
 * judged from consent-store start and stop times.
 */
using Cortex.Core.Audio.Devices;
using Cortex.Windows.Audio;
using NAudio.CoreAudioApi;

namespace Cortex.Tests.WindowsDevices;

public sealed class EndpointRuleTests
{
    [Fact]
    public void CallOutputSettingPicksTheMicrophoneRole()
    {
        // The setting is matched after trimming and regardless of case. Headset picks the
        // communications role and speakers the console role, while null or an unknown word falls
        // back to Default.
        Assert.Equal(Role.Communications, WasapiRoles.For(CallOutput.RouteFrom(" Headset ")));
        Assert.Equal(Role.Console, WasapiRoles.For(CallOutput.RouteFrom("speakers")));
        Assert.Equal(CallOutputRoute.Default, CallOutput.RouteFrom(null));
        Assert.Equal(CallOutputRoute.Default, CallOutput.RouteFrom("bluetooth"));
        Assert.Equal(DataFlow.Capture, WasapiRoles.DataFlowOf(AudioFlow.Microphone));
    }

    [Fact]
    public void DefaultCountsOnlyWhenListed()
    {
        var mic = new AudioEndpoint("{a}", "USB mic");
        // The default id must match a listed endpoint; an unlisted id or an empty list gives no
        // default.
        var listed = WindowsAudioEndpoints.From([mic], "{a}");
        Assert.Same(mic, listed.Default);
        Assert.Null(WindowsAudioEndpoints.From([mic], "{gone}").Default);
        Assert.Null(WindowsAudioEndpoints.From([], null).Default);
    }

    [Fact]
    public void MicrophoneUseIsReadFromTheConsentTimes()
    {
        // The microphone counts as in use when it has a start and no later stop. A stop of 0 or
        // one before the start means active, while a later stop or no start means idle.
        Assert.True(ConsentStoreMicProbe.Active(lastStart: 200, lastStop: 0));
        Assert.True(ConsentStoreMicProbe.Active(lastStart: 200, lastStop: 100));
        Assert.False(ConsentStoreMicProbe.Active(lastStart: 200, lastStop: 300));
        Assert.False(ConsentStoreMicProbe.Active(lastStart: 0, lastStop: 0));
        // AppOf reduces a '#'-separated path to a bare app name and returns a value without '#'
        // unchanged.
        Assert.Equal("Zoom", ConsentStoreMicProbe.AppOf(@"C:#Users#ana#AppData#Roaming#Zoom#bin#Zoom.exe"));
        Assert.Equal("MSTeams_8wekyb3d8bbwe", ConsentStoreMicProbe.AppOf("MSTeams_8wekyb3d8bbwe"));
    }
}
