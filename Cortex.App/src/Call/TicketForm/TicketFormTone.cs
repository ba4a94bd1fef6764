namespace Cortex.App.Call.TicketForm;

/// <summary>How the card's status line reads; the desktop picks the brush.</summary>
public enum TicketFormTone
{
    Accent,
    Muted,
    Danger,
}
