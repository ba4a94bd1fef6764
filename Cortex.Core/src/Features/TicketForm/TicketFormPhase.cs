namespace Cortex.Core.Features.TicketForm;

/// <summary>Where a ticket form is.</summary>
public enum TicketFormPhase
{
    /// <summary>Drafted, waiting for the person to check it and create it.</summary>
    Review,

    /// <summary>Sent to the tracker; no answer yet.</summary>
    Submitting,

    /// <summary>Filed.</summary>
    Created,

    /// <summary>The tracker refused it; it can be tried again.</summary>
    Failed,

    /// <summary>The person cancelled it.</summary>
    Cancelled,

    /// <summary>Not filed, for a reason the card can't name more closely.</summary>
    Ambiguous,

    /// <summary>The call ended while it was being filed.</summary>
    Interrupted,
}
