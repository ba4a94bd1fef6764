/*
 * Tests the roles picker against a fake interview question: selected roles are saved and read
 * back, the item limit stops extra choices, an empty selection is refused locally, and a missing
 * question or failed load gives a load error.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Personalize.AboutYou;
using Cortex.Core.Features.Interview;
using Cortex.Core.Features.Profile;

namespace Cortex.Tests.Personalize;

public class RolesTests
{
    /// <summary>
    /// The persona_roles question allows three strings with at most two chosen, and starts with
    /// parent selected.
    /// </summary>
    static AssistantApi Server() => new()
    {
        Preferences =
        [
            new JsonObject
            {
                ["field_name"] = "persona_roles",
                ["prompt_text"] = "What describes you?",
                ["category"] = "work",
                ["current_value"] = new JsonArray("parent"),
                ["validation_json"] = new JsonObject
                {
                    ["type"] = "array",
                    ["items"] = new JsonObject { ["type"] = "string", ["enum"] = new JsonArray("parent", "developer", "student") },
                    ["max_items"] = 2,
                },
            },
        ],
    };

    static RolesViewModel Roles(AssistantApi server)
    {
        var http = server.Client();
        return new RolesViewModel(new InterviewService(http), new ProfileStore(http));
    }

    [Fact]
    public async Task Chosen_roles_are_saved_and_read_back_within_the_limit()
    {
        var server = Server();
        var roles = Roles(server);
        var saved = false;
        roles.Saved += () => saved = true;
        await roles.LoadAsync();
        Assert.Equal("What describes you?", roles.Prompt);
        Assert.True(roles.Options[0].IsSelected);

        // Parent is already on, so selecting developer reaches the limit of two and the toggle of
        // student is ignored.
        roles.Options[1].ToggleCommand.Execute(null);
        roles.Options[2].ToggleCommand.Execute(null);
        Assert.False(roles.Options[2].IsSelected);
        roles.SaveCommand.Execute(null);
        await Wait.Until(() => saved);

        var again = Roles(server);
        await again.LoadAsync();
        // A fresh view model reads the roles back in option order: parent, then developer.
        Assert.Equal(["parent", "developer"], again.Options.Where(o => o.IsSelected).Select(o => o.Value));
    }

    [Fact]
    public async Task Saving_nothing_is_refused_before_the_server()
    {
        var server = Server();
        var roles = Roles(server);
        await roles.LoadAsync();
        // Toggling off the only chosen role leaves nothing selected.
        roles.Options[0].ToggleCommand.Execute(null);
        roles.SaveCommand.Execute(null);
        Assert.Equal("Please choose a value first.", roles.SaveError);
        // The fake server records every request, so the missing POST proves the save never left
        // the client.
        Assert.DoesNotContain("POST v1/interview/answers", server.Requests);
    }

    [Fact]
    public async Task A_missing_question_or_a_failed_load_shows_a_load_error()
    {
        var unseeded = new AssistantApi();
        var roles = Roles(unseeded);
        await roles.LoadAsync();
        // A server with no preferences has no persona_roles question to load.
        Assert.Equal("Persona Question hasn't been seeded yet — try again in a moment.", roles.LoadError);

        var down = Server();
        down.Refuse.Add("GET v1/interview/preferences");
        var failed = Roles(down);
        await failed.LoadAsync();
        Assert.Equal("The server couldn't do that right now (500). Try again.", failed.LoadError);
    }
}
