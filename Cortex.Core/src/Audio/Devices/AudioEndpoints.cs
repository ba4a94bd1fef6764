namespace Cortex.Core.Audio.Devices;

/// <summary>The endpoints the platform lists for one flow, and which of them is its default.</summary>
/// <param name="All">Every endpoint, in the platform's order.</param>
/// <param name="Default">The platform's default endpoint, or null when it names none.</param>
public sealed record AudioEndpoints(IReadOnlyList<AudioEndpoint> All, AudioEndpoint? Default)
{
    /// <summary>The listed endpoint with this id (the first, if two share it); null for a null or unlisted id.</summary>
    public AudioEndpoint? Find(string? id)
        => id is null ? null : All.FirstOrDefault(endpoint => endpoint.Id == id);
}
