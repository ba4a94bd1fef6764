namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>Writes and changes a game from what the person asks, on a model on this PC.</summary>
public interface IOfflineCoder
{
    /// <summary>Whether a game is under way, so what the person says next may change it.</summary>
    bool HasGame { get; }

    /// <summary>Makes, changes or undoes the game as <paramref name="asked"/> says.</summary>
    Task<GameTurn> AskAsync(string asked, CancellationToken ct);
}
