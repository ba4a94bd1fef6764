/*
 * Drives the shell's call screen by named call states through CallScreens on a scripted session.
 * ShowAsync returns null when it knows the name and a message when it does not. HideAsync puts the
 * call screen away.
 */
using Cortex.App.Screens;
using Cortex.App.ViewModels;

namespace Cortex.Tests.CallPresentation;

public sealed class CallScreensTests
{
    [Fact]
    public async Task A_call_state_reaches_the_call_screen_and_hiding_puts_it_away()
    {
        var session = new ScriptedCallSession();
        var shell = new ShellViewModel(new CallViewModel(session, new InlineContext()));
        // An unknown name leaves a message that starts with the name it did not know.
        Assert.StartsWith("unknown call state 'nope'", await CallScreens.ShowAsync("nope", shell, session));

        // The weather state presents the call live, with a weather entry last in the transcript.
        Assert.Null(await CallScreens.ShowAsync("weather", shell, session));
        Assert.True(shell.IsCallPresented);
        Assert.Equal(CallPhase.Live, shell.Call.Phase);
        Assert.Equal(TranscriptKind.Weather, shell.Call.Transcript[^1].Kind);

        // A detected language reads in the pair and names the captions.
        Assert.Null(await CallScreens.ShowAsync("translate-captions", shell, session));
        Assert.Equal(" · English ↔ Arabic (detected)", shell.Call.TranslatePlace);
        Assert.Equal(("أين محطة القطار؟", "Arabic"), (shell.Call.TranslationCaption, shell.Call.TranslationCaptionLanguage));

        // The sound-off state mutes the call's output.
        Assert.Null(await CallScreens.ShowAsync("sound-off", shell, session));
        Assert.True(shell.Call.IsOutputMuted);

        await CallScreens.HideAsync(shell);
        Assert.False(shell.IsCallPresented);
    }
}
