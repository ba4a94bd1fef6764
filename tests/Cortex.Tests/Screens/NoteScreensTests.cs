using Cortex.App.Composition;
using Cortex.App.Pages.Notes;
using Cortex.App.Screens;
using Cortex.App.ViewModels;

namespace Cortex.Tests.Screens;

public sealed class NoteScreensTests
{
    [Fact]
    public async Task The_sample_note_opens_in_the_shell_on_its_transcript_moment()
    {
        var shell = new ShellViewModel(new CallViewModel(new CallSessionAdapter(() => throw new InvalidOperationException("no calls here")), new InlineContext()));
        Assert.StartsWith("unknown note tab 'nope'", NoteScreens.Show("nope", shell));

        Assert.Null(NoteScreens.Show(NoteScreens.TranscriptTab, shell));
        var note = Assert.IsType<NoteDetailViewModel>(shell.Detail);
        Assert.Equal(ShellDestination.Detail, shell.Destination);
        Assert.Null(shell.DetailFactory);

        note.Start();
        await Wait.Until(() => note.IsTranscriptTab);
        Assert.Equal(81_000, note.Turns.Single(turn => turn.IsHighlighted).StartMs);
        Assert.Equal("Onboarding launch review", note.Title);
    }
}
