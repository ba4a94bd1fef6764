using Cortex.Core.Features.Mcp;

namespace Cortex.Core.Voice;

/// <summary>
/// The MCP tool actions a call waits on the person for. A decision goes back over the call, the
/// card shows Deciding until the server says how the action went.
/// </summary>
public sealed class CallMcpApprovals(Action<string, bool> send, TimeProvider? clock = null)
{
    private readonly object _gate = new();
    private readonly TimeProvider _clock = clock ?? TimeProvider.System;
    private List<McpActionApprovalCard> _cards = [];

    /// <summary>Raised after any card comes or changes.</summary>
    public event Action? Changed;

    /// <summary>The cards, oldest first.</summary>
    public IReadOnlyList<McpActionApprovalCard> Cards
    {
        get { lock (_gate) return _cards; }
    }

    /// <summary>Puts up an action to approve.</summary>
    public void Ask(string id, string server, string tool, string inputs, string title, bool destructive, TimeSpan expiresIn)
    {
        var approval = new McpActionApproval(id, server, tool, inputs, _clock.GetUtcNow() + expiresIn, title, destructive);
        Replace(id, _ => new McpActionApprovalCard(approval, McpActionApprovalPhase.Pending), add: true);
    }

    /// <summary>
    /// The person's answer. Only a card still taking a decision sends one; any other is left as it is.
    /// </summary>
    public void Decide(string id, bool approve)
    {
        var decided = false;
        Replace(id, card =>
        {
            if (card.Phase != McpActionApprovalPhase.Pending || card.Approval.ExpiresAt <= _clock.GetUtcNow()) return card;
            decided = true;
            return card with { Phase = McpActionApprovalPhase.Deciding, Approved = approve };
        });
        if (decided) send(id, approve);
    }

    /// <summary>The server's word on how a decided action went.</summary>
    public void Finish(string id, McpActionOutcome outcome) =>
        Replace(id, card => card with { Phase = McpActionApprovalPhase.Finished, Outcome = outcome });

    private void Replace(string id, Func<McpActionApprovalCard, McpActionApprovalCard> change, bool add = false)
    {
        lock (_gate)
        {
            var index = _cards.FindIndex(card => card.Id == id);
            if (index < 0 && !add) return;
            var next = new List<McpActionApprovalCard>(_cards);
            if (index < 0) next.Add(change(null!));
            else
            {
                var changed = change(next[index]);
                if (ReferenceEquals(changed, next[index])) return;
                next[index] = changed;
            }
            _cards = next;
        }
        Changed?.Invoke();
    }
}
