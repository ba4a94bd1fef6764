namespace Cortex.Core.Features.TicketForm;

/// <summary>One registered form: the card as offered, and its row as it stands.</summary>
public sealed class TicketFormDraft(TicketFormCard card)
{
    public TicketFormCard Card { get; } = card;

    public TicketFormRef Row { get; internal set; } = TicketFormRef.From(card);
}
