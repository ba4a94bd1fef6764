using Cortex.Core.Features.CallHistory;
using Cortex.Core.Voice.ClientTools;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.AppServicesGaps;

public class ClientToolCallTests
{
    static readonly CallRecord Dentist = new(Guid.NewGuid(), DateTimeOffset.Now.AddDays(-1), CallRecordKind.Assistant, "completed",
        [new CallRecordEntry("user", "Move my dentist appointment to Friday")], Title: "Dentist");

    static readonly CallRecord Groceries = new(Guid.NewGuid(), DateTimeOffset.Now.AddDays(-2), CallRecordKind.Assistant, "completed",
        [new CallRecordEntry("user", "Add milk to the list")], Title: "Groceries");

    /// <summary>
    /// The agent calls a client tool on a live call: the engine raises it, the dispatcher runs the
    /// tool and the answer goes back to the agent as a tool_result; with transcripts off nothing is recalled.
    /// </summary>
    [Fact]
    public async Task A_tool_call_from_the_agent_is_run_here_and_answered_on_the_call()
    {
        await using var rig = new CallRig();
        await rig.LiveAsync();
        var kept = true;
        var tools = new ClientToolDispatcher(
            [new RecallLocalConversationsTool(() => [Dentist, Groceries], () => kept)], null, _ => { });
        var engine = rig.Engine!;
        engine.FunctionCallRequested += request =>
            _ = tools.DispatchAsync(request.Id, request.Name, request.ArgumentsJson, default, engine);

        await rig.Server.SendAsync(new { type = "function_call", id = "t1", name = "recall_local_conversations", arguments = new { query = "dentist" } });
        await CallRig.Until(() => rig.Server.Types.Contains("tool_result"), "the tool's answer");
        var answer = rig.Server.Last("tool_result");
        Assert.Equal("t1", answer.GetProperty("id").GetString());
        var found = answer.GetProperty("result").GetProperty("conversations");
        Assert.Equal("Dentist", Assert.Single(found.EnumerateArray()).GetProperty("title").GetString());

        kept = false;
        await rig.Server.SendAsync(new { type = "function_call", id = "t2", name = "recall_local_conversations", arguments = "{}" });
        await CallRig.Until(() => rig.Server.Types.Count(type => type == "tool_result") == 2, "the second answer");
        Assert.True(rig.Server.Last("tool_result").GetProperty("result").TryGetProperty("error", out _));
    }
}
