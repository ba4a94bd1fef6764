namespace Cortex.Core.Features.TicketForm;

/// <summary>Rules over <see cref="TicketFormPhase"/>.</summary>
public static class TicketFormPhases
{
    /// <summary>A form takes edits while it is in review and after a failure, for a retry.</summary>
    public static bool IsEditable(TicketFormPhase phase) => phase is TicketFormPhase.Review or TicketFormPhase.Failed;
}
