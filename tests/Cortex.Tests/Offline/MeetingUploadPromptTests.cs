/*
 * Tests the prompt asking whether to upload meetings recorded locally. The answer is stored per
 * account in LocalMeetingUploadChoice, and it only counts for the account the prompt asked about.
 */
using Cortex.App.Settings;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.Tests.Offline;

public class MeetingUploadPromptTests
{
    [Fact]
    public void Upload_saves_the_answer_then_uploads()
    {
        var choice = new LocalMeetingUploadChoice(new MemoryStore());
        int uploads = 0;
        // The account delegate says who is signed in, and the last delegate counts uploads;
        // choosing Upload for "ann" stores true, uploads once and hides the prompt.
        var prompt = new LocalMeetingUploadPromptViewModel(choice, () => "ann", () => uploads++);

        prompt.Ask("ann");
        Assert.True(prompt.IsVisible);
        prompt.UploadCommand.Execute(null);

        Assert.Equal((true, 1, false), (choice.For("ann"), uploads, prompt.IsVisible));
    }

    [Fact]
    public void Answers_for_another_account_are_ignored()
    {
        var choice = new LocalMeetingUploadChoice(new MemoryStore());
        string signedIn = "ann";
        var prompt = new LocalMeetingUploadPromptViewModel(choice, () => signedIn, () => { });

        // Keep before any Ask stores nothing. Keep after the signed-in account changed from the
        // one asked about also stores nothing, for either account.
        prompt.KeepCommand.Execute(null);
        prompt.Ask("ann");
        signedIn = "bob";
        prompt.KeepCommand.Execute(null);

        Assert.False(prompt.IsVisible);
        Assert.Null(choice.For("ann"));
        Assert.Null(choice.For("bob"));
    }
}
