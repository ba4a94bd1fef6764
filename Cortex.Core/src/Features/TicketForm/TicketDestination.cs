namespace Cortex.Core.Features.TicketForm;

/// <summary>A place a ticket can be filed that the person can reach: a team or a project, by id, name and key.</summary>
public sealed class TicketDestination
{
    public string Id { get; init; }

    public string Name { get; init; }

    /// <summary>The tracker's short key, e.g. "PAY".</summary>
    public string Key { get; init; }

    /// <summary>"team" or "project".</summary>
    public string Kind { get; init; }
}
