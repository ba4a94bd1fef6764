namespace Cortex.Core.Features.TicketForm;

/// <summary>Carries a form's submission or cancellation to the desktop that files it.</summary>
public interface ITicketFormTransport
{
    void Submit(string formId, string title, string description, string destination, string destinationId);

    void Cancel(string formId);
}
