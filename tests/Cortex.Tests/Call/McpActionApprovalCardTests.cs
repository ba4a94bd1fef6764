/*
 * Tests the view model for a card that asks the user to approve an MCP tool action. The view model
 * reads a card snapshot built from the approval and its phase. It sends decisions through a
 * callback and an optional alwaysAllow callback. Update swaps in a newer snapshot, raises change
 * notices only when the snapshot differs, and lets the command states follow the phase.
 */
using Cortex.App.Call.McpApproval;
using Cortex.Core.Features.Mcp;

namespace Cortex.Tests.Call;

public class McpActionApprovalCardTests
{
    /// <summary>
    /// Builds a pending approval with id act-1 for the create_issue tool. The server and action
    /// title can be set by each test.
    /// </summary>
    static McpActionApprovalCard Card(DateTimeOffset expires, string server = "Linear", string action = "Create an issue") =>
        new(new McpActionApproval("act-1", server, "create_issue", "{\"title\":\"Login crash\"}", expires, action, true),
            McpActionApprovalPhase.Pending);

    /// <summary>
    /// Five minutes ahead, so these cards are still open while a test runs.
    /// </summary>
    static readonly DateTimeOffset Later = DateTimeOffset.UtcNow.AddMinutes(5);

    [Fact]
    public void Approving_sends_the_decision_and_the_card_settles_with_its_outcome()
    {
        var sent = new List<(string Id, bool Approve)>();
        var card = Card(Later);
        var vm = new McpActionApprovalCardViewModel(card, (id, approve) => sent.Add((id, approve)));
        // The title is built from the action and the server, and the tool line from the server and
        // the tool.
        Assert.Equal("Create an issue in Linear?", vm.Title);
        Assert.Equal("Linear · create_issue", vm.ToolLine);
        Assert.True(vm.ShowsButtons);

        // Approving calls the decide callback with the action id and true.
        vm.ApproveCommand.Execute(null);
        Assert.Equal([("act-1", true)], sent);

        var raised = new List<string>();
        var canChanged = 0;
        vm.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
        vm.ApproveCommand.CanExecuteChanged += (_, _) => canChanged++;
        // Moving to Deciding raises one PropertyChanged with an empty name, which by the
        // INotifyPropertyChanged convention covers every property. It also raises one
        // CanExecuteChanged, and Approve is disabled from then on.
        vm.Update(card with { Phase = McpActionApprovalPhase.Deciding });
        Assert.True(vm.IsDeciding);
        Assert.False(vm.ApproveCommand.CanExecute(null));
        Assert.Equal([""], raised);
        Assert.Equal(1, canChanged);

        // Finishing with Sent and Approved hides the buttons and raises a second notice, so the
        // count is 2.
        vm.Update(card with { Phase = McpActionApprovalPhase.Finished, Outcome = McpActionOutcome.Sent, Approved = true });
        Assert.True(vm.IsFinished && vm.Succeeded);
        Assert.False(vm.ShowsButtons);
        Assert.Equal("Done. Linear ran it.", vm.OutcomeText);

        // The same snapshot again raises nothing.
        vm.Update(card with { Phase = McpActionApprovalPhase.Finished, Outcome = McpActionOutcome.Sent, Approved = true });
        Assert.Equal(2, raised.Count);
    }

    [Fact]
    public void Declining_sends_a_no_and_reads_denied()
    {
        var sent = new List<(string Id, bool Approve)>();
        var card = Card(Later);
        var vm = new McpActionApprovalCardViewModel(card, (id, approve) => sent.Add((id, approve)));

        // Denying calls the callback with false. A Refused outcome then reads Denied.
        vm.DenyCommand.Execute(null);
        vm.Update(card with { Phase = McpActionApprovalPhase.Finished, Outcome = McpActionOutcome.Refused, Approved = false });

        Assert.Equal([("act-1", false)], sent);
        Assert.False(vm.Succeeded);
        Assert.Equal("Denied.", vm.OutcomeText);
    }

    [Fact]
    public void An_expired_card_takes_no_decision()
    {
        var sent = new List<(string Id, bool Approve)>();
        var allowed = new List<string>();
        // The card expired a second ago, so none of the three commands sends anything, although
        // the always-allow offer is still shown.
        var vm = new McpActionApprovalCardViewModel(Card(DateTimeOffset.UtcNow.AddSeconds(-1)),
            (id, approve) => sent.Add((id, approve)), alwaysAllow: allowed.Add);

        vm.ApproveCommand.Execute(null);
        vm.DenyCommand.Execute(null);
        vm.AlwaysAllowCommand.Execute(null);

        Assert.False(vm.AcceptsDecision);
        Assert.Empty(sent);
        Assert.Empty(allowed);
        Assert.True(vm.OffersAlwaysAllow);
    }

    [Fact]
    public void A_server_with_no_usable_name_reads_as_your_app_and_an_unsure_outcome_says_so()
    {
        // A blank server name is replaced by "your connected app". With no action title, the
        // question falls back to "Run this".
        var card = Card(Later, server: "  ", action: null);
        var vm = new McpActionApprovalCardViewModel(card, (_, _) => { });
        Assert.Equal("Run this on your connected app?", vm.Title);
        Assert.Equal("your connected app marks this as able to delete or overwrite data.", vm.DestructiveText);
        Assert.False(vm.OffersAlwaysAllow);
        Assert.False(vm.AlwaysAllowCommand.CanExecute(null));

        // An Unconfirmed outcome says the action may have reached the app, and it does not count
        // as success.
        vm.Update(card with { Phase = McpActionApprovalPhase.Finished, Outcome = McpActionOutcome.Unconfirmed });
        Assert.StartsWith("It didn't finish. It may have reached your connected app", vm.OutcomeText);
        Assert.False(vm.Succeeded);
    }
}
