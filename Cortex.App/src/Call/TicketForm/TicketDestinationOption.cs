namespace Cortex.App.Call.TicketForm;

/// <summary>One entry of the destination picker: a resolved destination, or "Other…" (no id) to type one.</summary>
public sealed record TicketDestinationOption(string? Id, string Name, string? Key)
{
    /// <summary>The last entry, which turns the typed box on.</summary>
    public static readonly TicketDestinationOption Other = new(null, TicketFormText.DestinationOther, null);
}
