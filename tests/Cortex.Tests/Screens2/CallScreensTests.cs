using Cortex.App.Screens;
using Cortex.App.ViewModels;

namespace Cortex.Tests.Screens2;

[Collection("Screens2")]
public sealed class CallScreensTests
{
    [Fact]
    public async Task A_call_state_reaches_the_call_screen_and_hiding_puts_it_away()
    {
        var session = new ScriptedCallSession();
        var shell = new ShellViewModel(new CallViewModel(session, new InlineContext()));
        Assert.StartsWith("unknown call state 'nope'", await CallScreens.ShowAsync("nope", shell, session));

        Assert.Null(await CallScreens.ShowAsync("weather", shell, session));
        Assert.True(shell.IsCallPresented);
        Assert.Equal(CallPhase.Live, shell.Call.Phase);
        Assert.Equal(TranscriptKind.Weather, shell.Call.Transcript[^1].Kind);

        // A detected language reads in the pair and names the captions.
        Assert.Null(await CallScreens.ShowAsync("translate-captions", shell, session));
        Assert.Equal(" · English ↔ Arabic (detected)", shell.Call.TranslatePlace);
        Assert.Equal(("أين محطة القطار؟", "Arabic"), (shell.Call.TranslationCaption, shell.Call.TranslationCaptionLanguage));

        Assert.Null(await CallScreens.ShowAsync("sound-off", shell, session));
        Assert.True(shell.Call.IsOutputMuted);

        await CallScreens.HideAsync(shell);
        Assert.False(shell.IsCallPresented);
    }

    [Fact]
    public async Task Drafts_keep_the_persons_edits_over_a_new_revision_and_refuse_a_half_typed_address()
    {
        var session = new ScriptedCallSession();
        var shell = new ShellViewModel(new CallViewModel(session, new InlineContext()));

        Assert.Null(await CallScreens.ShowAsync("calendar-typed", shell, session));
        var calendar = session.Drafts.Calendar;
        Assert.Equal(2, calendar.Draft!.Revision);
        Assert.Equal("Coffee with Priya", calendar.Fields!.Title);
        Assert.EndsWith("T21:00:00Z", calendar.Fields.Start);
        Assert.Single(session.Drafts.Held);

        Assert.Null(await CallScreens.ShowAsync("email-typed", shell, session));
        var email = session.Drafts.Email;
        Assert.False(email.Sent);
        Assert.Contains("priya@acme", email.Problem);
        Assert.Null(session.Drafts.Calendar.Draft);
        await CallScreens.HideAsync(shell);
    }
}
