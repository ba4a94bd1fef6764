/*
 * Tests the About You page against an in-memory assistant server: a name and an interview answer
 * are saved and then read by a freshly opened page, a blank name cannot be saved, a refused answer
 * reverts to its old value, and a profile that fails to load shows an error.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Personalize.AboutYou;
using Cortex.Core.Features.Interview;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.ProfileGraph;

namespace Cortex.Tests.Personalize;

public class AboutYouTests
{
    /// <summary>
    /// One interview question in the household_and_safety category with a current answer, which the
    /// page groups under a single section titled Household &amp; safety.
    /// </summary>
    static JsonObject CityQuestion() => new()
    {
        ["field_name"] = "home_city",
        ["prompt_text"] = "Where do you live?",
        ["category"] = "household_and_safety",
        ["current_value"] = "Leeds",
        ["validation_json"] = new JsonObject { ["type"] = "string" },
    };

    /// <summary>
    /// Builds the page over one client to the given server and starts its load; opening a second
    /// page against the same server is how the tests read back what was saved.
    /// </summary>
    static (AboutYouViewModel Page, ProfileStore Profile) Open(AssistantApi server)
    {
        var http = server.Client();
        var profile = new ProfileStore(http);
        var page = new AboutYouViewModel(profile, new PreferencesStore(new InterviewService(http)),
            new ProfileGraphStore(http), new Navigator(), showsAdvanced: true);
        page.Load();
        return (page, profile);
    }

    [Fact]
    public async Task An_edited_name_and_answer_are_saved_and_read_back()
    {
        var server = new AssistantApi { Preferences = [CityQuestion()] };
        var (page, _) = Open(server);
        await Wait.Until(() => page.HasName && page.HasSections);
        Assert.Equal("(555) 010-0123", page.Phone);

        page.EditNameCommand.Execute(null);
        page.NameDraft = "  Grace ";
        page.SaveNameCommand.Execute(null);
        await Wait.Until(() => !page.IsEditingName);
        var row = page.Sections.Single().Rows.Single();
        Assert.Equal("Household & safety", page.Sections.Single().Title);
        row.EditText = "York";
        row.Commit();
        await Wait.Until(() => row.ShowsSaved);

        // A second page over the same server sees only what the server stored, so this proves the
        // save reached it rather than only the first page's state.
        var (reopened, _) = Open(server);
        await Wait.Until(() => reopened.HasSections && reopened.Name == "Grace");
        Assert.Equal("York", reopened.Sections.Single().Rows.Single().Value);
    }

    [Fact]
    public async Task A_blank_name_cannot_be_saved_and_a_refused_answer_shows_failed()
    {
        var server = new AssistantApi { Preferences = [CityQuestion()] };
        // Refuse makes the fake server fail that method and path, so committing the answer fails
        // while the profile still loads.
        server.Refuse.Add("POST v1/interview/answers");
        var (page, _) = Open(server);
        await Wait.Until(() => page.HasSections);

        page.EditNameCommand.Execute(null);
        page.NameDraft = "   ";
        Assert.False(page.SaveNameCommand.CanExecute(null));

        var row = page.Sections.Single().Rows.Single();
        row.EditText = "York";
        row.Commit();
        await Wait.Until(() => row.ShowsFailed);
        // After the failure the row shows the server's old value, not the draft text.
        Assert.Equal("Leeds", row.Value);
    }

    [Fact]
    public async Task A_profile_that_does_not_load_shows_the_error()
    {
        var server = new AssistantApi();
        server.Refuse.Add("GET v1/profile");
        var (page, profile) = Open(server);
        await Wait.Until(() => page.HasError);
        Assert.Equal(ProfileStore.LoadFailed, profile.LastError);
        Assert.Equal("add name", page.Name);
    }
}
