/*
 * Tests the Privacy page against an in-memory server and a temporary folder. Turning transcripts
 * off asks for confirmation before deleting them on the server, the choices persist in the user
 * settings, this PC's conversations and booth photos can be cleared after a confirm, and refused
 * deletions keep transcripts on and leave the account in place.
 */
using Cortex.App.Pages.Personalize.Privacy;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Features.Conversations;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;

namespace Cortex.Tests.Personalize;

public class PrivacyTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temp folder, which Dispose removes along with everything in
    /// it.
    /// </summary>
    readonly string root = Directory.CreateTempSubdirectory("cortex-privacy-").FullName;

    public void Dispose() => Directory.Delete(root, recursive: true);

    /// <summary>
    /// Writes one two-byte conversation file and one booth photo, then builds and starts the page;
    /// calling it twice rewrites the same files.
    /// </summary>
    PrivacyViewModel Open(AssistantApi server, InMemoryUserSettings settings)
    {
        var http = server.Client();
        var conversations = Directory.CreateDirectory(Path.Combine(root, "conversations")).FullName;
        var booth = Directory.CreateDirectory(Path.Combine(root, "booth")).FullName;
        File.WriteAllText(Path.Combine(conversations, "a.json"), "{}");
        File.WriteAllText(Path.Combine(booth, "sheet.png"), "png");
        var page = new PrivacyViewModel(new PrivacyStore(settings, http), new ProfileStore(http), _ => { },
            local: new LocalConversations(conversations))
        {
            // The booth wall is set through the object initializer, pointing at the temp booth
            // folder.
            BoothPhotos = new PhotoBoothWall(booth, 500, null, null),
        };
        page.Start();
        return page;
    }

    [Fact]
    public async Task Stopping_transcripts_asks_first_then_deletes_and_the_choices_are_kept()
    {
        var server = new AssistantApi();
        var settings = new InMemoryUserSettings();
        using var page = Open(server, settings);

        // Switching off only opens the confirmation; the value stays true until it is confirmed.
        page.SaveTranscripts = false;
        Assert.True(page.ConfirmingStopTranscripts);
        Assert.True(page.SaveTranscripts);
        page.ConfirmStopTranscriptsCommand.Execute(null);
        await Wait.Until(() => !page.SaveTranscripts);
        // Zero transcripts on the server shows that the confirm deleted them.
        Assert.Equal(0, server.Transcripts);
        page.ShareUsageData = true;

        // A new page over the same settings object reads back the kept choices.
        using var again = Open(server, settings);
        Assert.False(again.SaveTranscripts);
        Assert.True(again.ShareUsageData);
    }

    [Fact]
    public async Task Clearing_this_pcs_conversations_and_photos_empties_them()
    {
        using var page = Open(new AssistantApi(), new InMemoryUserSettings());
        Assert.Equal("1 conversation · 2 B", page.LocalConversationsUsage);

        page.ClearLocalConversationsCommand.Execute(null);
        page.ConfirmClearLocalCommand.Execute(null);
        await Wait.Until(() => !page.CanClearLocalConversations);
        page.ClearBoothPhotosCommand.Execute(null);
        page.ConfirmClearBoothCommand.Execute(null);
        Assert.Equal("No photos saved.", page.BoothPhotosUsage);
        Assert.False(page.CanClearBoothPhotos);
    }

    [Fact]
    public async Task A_failed_deletion_keeps_transcripts_on_and_says_so()
    {
        var server = new AssistantApi();
        server.Refuse.UnionWith(["DELETE v1/transcripts", "DELETE v1/account"]);
        using var page = Open(server, new InMemoryUserSettings());
        var deleted = false;
        page.AccountDeleted += () => deleted = true;

        page.SaveTranscripts = false;
        page.ConfirmStopTranscriptsCommand.Execute(null);
        await Wait.Until(() => page.HasTranscriptsError);
        Assert.True(page.SaveTranscripts);

        page.DeleteAccountCommand.Execute(null);
        page.ConfirmDeleteAccountCommand.Execute(null);
        await Wait.Until(() => page.HasDeleteAccountError);
        Assert.False(deleted);
    }
}
