namespace Cortex.App.Call.TicketForm;

/// <summary>What a key asks of the ticket card.</summary>
public enum TicketFormKeyAction
{
    Submit,
    Cancel,
    FocusDescription,
}
