/*
 * Checks that one query fans out over the call history and the notes history, which both read from
 * the same AssistantApi, and groups the matches into sections by kind. The stores answer
 * asynchronously, so the test waits for two sections. It then checks their order, the first item's
 * label in each, and the navigation target that picking that item would open.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Search;
using Cortex.App.Shared;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Models;

namespace Cortex.Tests.Shell;

/// <summary>The search over the stores App gives it: the call history and the notes history.</summary>
public sealed class GlobalSearchTests
{
    [Fact]
    public async Task The_search_finds_a_call_and_a_conversation_in_their_sections_and_a_pick_opens_its_record()
    {
        // The call's id is random, so the expected call target is built from this same value.
        var call = Guid.NewGuid();
        var server = new AssistantApi
        {
            Calls = [new JsonObject { ["id"] = call.ToString(), ["start_time"] = "2026-12-14T08:00:00Z", ["kind"] = "outgoing",
                ["status"] = "completed", ["entries"] = new JsonArray(), ["title"] = "Dentist booking" }],
            Notes = [new JsonObject { ["id"] = "n1", ["title"] = "Dentist follow-up" }, new JsonObject { ["id"] = "n2", ["title"] = "Standup" }],
        };
        var search = new GlobalSearchViewModel([new GlobalSearchSetting("Dictation", new NavTarget("personalize", "dictation"))],
            calls: new CallHistoryStore(server.Client()), conversations: new NotetakeHistoryStore(new NotetakeService(server.Api())));

        search.Query = "dentist";
        await Wait.Until(() => search.Sections.Count == 2);

        Assert.Equal([SearchKind.Call, SearchKind.Conversation], search.Sections.Select(section => section.Kind));
        // Only the first item of each section is checked. The note titled Standup does not contain
        // the query, so neither section is expected to hold it.
        Assert.Equal(["Dentist booking", "Dentist follow-up"], search.Sections.Select(section => GlobalSearchViewModel.Label(section.Items[0])));
        Assert.Equal([new NavTarget("call", call.ToString()), new NavTarget("note", "n1")],
            search.Sections.Select(section => GlobalSearchViewModel.TargetOf(section.Items[0])));
    }
}
