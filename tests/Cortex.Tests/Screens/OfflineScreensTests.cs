using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.Screens;
using Cortex.App.ViewModels;
using Cortex.Core.Features.CallHistory;

namespace Cortex.Tests.Screens;

public sealed class OfflineScreensTests
{
    [Fact]
    public void Offline_shots_stand_the_offline_screen_up_and_hiding_hands_the_shell_back()
    {
        var session = new ScriptedCallSession();
        var shell = new ShellViewModel(new CallViewModel(session, new InlineContext()));
        var calls = new CallHistoryStore(new HttpClient());
        Assert.StartsWith("unknown offline state 'nope'", OfflineScreens.Show("nope", shell, session, calls));

        Assert.Null(OfflineScreens.Show("talk", shell, session, calls));
        Assert.True(shell.Call.ShowsOffline);
        Assert.Equal((CortexMode.Talk, true), (shell.Call.OfflineScreen.Mode, shell.Call.OfflineScreen.Listens));

        Assert.Null(OfflineScreens.Show("coding-needs-model", shell, session, calls));
        Assert.Equal((CortexMode.Coding, OfflineCallScreen.CodingNeedsModelLine, true),
            (shell.Call.OfflineScreen.Mode, shell.Call.OfflineScreen.Line, shell.Call.OfflineScreen.OffersModelDownload));

        // The failed translation leaves its call screen up; Show checks that itself.
        Assert.Null(OfflineScreens.Show("translate", shell, session, calls));
        Assert.Equal("this run has no Home", OfflineScreens.Show("home", shell, session, calls));

        OfflineScreens.Hide(shell);
        Assert.False(shell.Call.ShowsOffline);
        Assert.Null(shell.OfflineListening);
        Assert.Null(shell.CodingModelReady);
    }
}
