namespace Cortex.Core.Features.TicketForm;

/// <summary>
/// One form's row as the store holds it at a moment: its phase and fields, and the tracker's
/// message and link once it answered.
/// </summary>
public sealed record TicketFormRef(
    TicketFormPhase Phase,
    string Title,
    string Description,
    string Destination,
    string DestinationId,
    string Message = null,
    Uri LinkUri = null)
{
    /// <summary>The row a card starts from: in review, with its drafted fields.</summary>
    public static TicketFormRef From(TicketFormCard card) => new(
        TicketFormPhase.Review, card.Title ?? "", card.Description ?? "", card.Destination ?? "", card.DestinationDefaultId);

    /// <summary>Editable, with a title: the one required field. A blank destination means the usual one.</summary>
    public bool CanSubmit => TicketFormPhases.IsEditable(Phase) && !string.IsNullOrWhiteSpace(Title);

    /// <summary>The row once no draft stands behind it: a filing under way was interrupted.</summary>
    public TicketFormRef AsExpired() => Phase == TicketFormPhase.Submitting ? this with { Phase = TicketFormPhase.Interrupted } : this;
}
