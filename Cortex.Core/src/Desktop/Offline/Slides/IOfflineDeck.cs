namespace Cortex.Core.Desktop.Offline.Slides;

/// <summary>Edits the open slide deck from a spoken request, without the cloud.</summary>
public interface IOfflineDeck
{
    /// <summary>Whether there is a model on this PC to turn requests into deck changes.</summary>
    bool IsAvailable { get; }

    /// <summary>Carries out <paramref name="request"/> on the open deck; the sentence to say back.</summary>
    Task<string> EditAsync(string request, CancellationToken ct);
}
