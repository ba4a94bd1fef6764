using Cortex.App.Shared;
using Cortex.Core.Features.Mcp;

namespace Cortex.App.Call.McpApproval;

/// <summary>Shared view model for the in-call inline MCP action approval.
/// Each desktop observes the store and re-wraps on change; this object
/// holds no backend reference and dispatches decisions only through the
/// provided action, so Shared stays backend-free for tests and previews.</summary>
public sealed class McpActionApprovalCardViewModel : ObservableObject
{
    /// <summary>
    /// A non-null title always replaces the built headline, and that includes an empty string.
    /// </summary>
    private readonly string? _title;
    /// <summary>
    /// Replaced wholesale by Update. Every property reads through it, so one assignment changes
    /// them all.
    /// </summary>
    private McpActionApprovalCard _card;

    public McpActionApprovalCardViewModel(
        McpActionApprovalCard card,
        Action<string, bool> decide,
        string? title = null,
        Action<string>? alwaysAllow = null)
    {
        _card = card;
        _title = title;
        // Both buttons send the card Id with the choice. They disable together once the card stops
        // accepting a decision.
        ApproveCommand = new RelayCommand(() => decide(Id, true), () => AcceptsDecision);
        DenyCommand = new RelayCommand(() => decide(Id, false), () => AcceptsDecision);
        // Enabled only when a callback was supplied and the card still accepts a decision.
        AlwaysAllowCommand = new RelayCommand(() => alwaysAllow?.Invoke(Id),
            () => AcceptsDecision && alwaysAllow is not null);
        // Fixed at construction. Update never changes whether the control is offered.
        OffersAlwaysAllow = alwaysAllow is not null;
    }

    public string Id => _card.Id;

    /// <summary>Subject-first headline drawn by the desktop glance. When the
    /// app supplies an explicit title (preview fixtures, tests) it passes
    /// straight through; otherwise the headline is built from the server and
    /// the application-authored action title. Never the MCP tool name.
    /// Shared stays backend-free: reads raw values only, no brush / markup.</summary>
    public string Title => _title ?? McpActionApprovalText.Title(_card.Approval.Server, _card.Approval.ActionTitle);

    public bool IsDestructive => _card.Approval.Destructive;

    /// <summary>The destructive sentence the glance draws in its warm tint.
    /// Distinct from <see cref="ToolLine"/> (passive server · tool) so
    /// the server's own one-word label reads as information, not as an
    /// authoritative statement about what the action will do.</summary>
    public string DestructiveText => McpActionApprovalText.Destructive(_card.Approval.Server);

    /// <summary>The passive disclosure line, kept for existing callers, tests,
    /// task summaries, and any compatibility shell; it is no longer the
    /// primary glance. Shared stays backend-free and never constructs its
    /// own brushes: the desktop applies a semantic title emphasis and a
    /// muted destructive tint.</summary>
    public string ToolLine => McpActionApprovalText.ToolLine(_card.Approval.Server, _card.Approval.Tool);

    public string? Inputs => _card.Approval.Inputs;

    public bool AcceptsDecision => _card.AcceptsDecision;

    public bool IsDeciding => _card.Phase == McpActionApprovalPhase.Deciding;

    public bool IsFinished => _card.Phase == McpActionApprovalPhase.Finished;

    /// <summary>True until the card settles.</summary>
    public bool ShowsButtons => !IsFinished;

    /// <summary>True when the board offers an Always-allow control at all.
    /// Orthogonal to Destructive and to current phase, so the desktop
    /// always renders the control for an eligible card; the command's
    /// CanExecute goes false while Deciding or Finished.</summary>
    public bool OffersAlwaysAllow { get; }

    /// <summary>Whether the inline tray offers the Always-allow control.
    /// Orthogonal to Destructive and to the current phase; the command
    /// enables only while the card still accepts a decision, so the desktop
    /// can render the control whenever the board supports it.</summary>
    public bool ShowsAlwaysAllow => OffersAlwaysAllow && ShowsButtons;

    /// <summary>A short line describing how an accepted decision settled,
    /// drawn once it is <see cref="IsFinished"/>.</summary>
    public string OutcomeText => _card.Outcome is { } outcome
        ? McpActionApprovalText.Outcome(outcome, _card.Approval.Server) : string.Empty;

    /// <summary>
    /// Only Sent counts. Unconfirmed, Refused and any other outcome read as not succeeded.
    /// </summary>
    public bool Succeeded => _card.Outcome == McpActionOutcome.Sent;

    public RelayCommand ApproveCommand { get; }

    public RelayCommand DenyCommand { get; }

    public RelayCommand AlwaysAllowCommand { get; }

    /// <summary>Takes a new snapshot of the same card and, when it differs,
    /// raises every property and command state.</summary>
    public void Update(McpActionApprovalCard card)
    {
        // An identical snapshot raises nothing, so re-wrapping on every store change costs no
        // redraw.
        if (card == _card)
            return;

        _card = card;
        RaiseAll();
        ApproveCommand.RaiseCanExecuteChanged();
        DenyCommand.RaiseCanExecuteChanged();
        AlwaysAllowCommand.RaiseCanExecuteChanged();
    }
}
