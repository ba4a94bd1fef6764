namespace Cortex.Core.Features.TicketForm;

/// <summary>
/// A create-a-ticket form as the assistant offers it: the tracker, the drafted fields, and the
/// destinations resolved for the person before the card was offered.
/// </summary>
public sealed class TicketFormCard
{
    public string Id { get; init; }

    /// <summary>The validator's tag for the tracker: "generic", "jira", "github", "linear".</summary>
    public string Tracker { get; init; }

    /// <summary>The tracker's own word for itself or its tickets, e.g. "Linear" or "issue".</summary>
    public string TrackerLabel { get; init; }

    /// <summary>Where the desktop files the ticket.</summary>
    public string Endpoint { get; init; }

    /// <summary>"team" when the ticket goes to a team, otherwise the tracker's project kind.</summary>
    public string DestinationKind { get; init; }

    public string Title { get; init; }

    public string Description { get; init; }

    /// <summary>The destination's name as drafted.</summary>
    public string Destination { get; init; }

    /// <summary>The resolved destination picked at first, if any.</summary>
    public string DestinationDefaultId { get; init; }

    /// <summary>The destinations resolved for the person; empty when none were.</summary>
    public IReadOnlyList<TicketDestination> Destinations { get; init; } = [];

    /// <summary>The resolved destinations the picker offers.</summary>
    public IReadOnlyList<TicketDestination> Candidates => Destinations ?? [];

    /// <summary>Whether the destination is picked from a list rather than typed.</summary>
    public bool HasPicker => Candidates.Count > 0;

    /// <summary>Whether the ticket goes to a team.</summary>
    public bool AddressesATeam => DestinationKind == "team";
}
