namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>What one coding turn did to the game.</summary>
public enum GameTurnKind
{
    /// <summary>A new game was written.</summary>
    Made,
    /// <summary>The model rewrote the game.</summary>
    Refreshed,
    /// <summary>The look changed at once, without the model.</summary>
    Styled,
    /// <summary>The last change was taken back.</summary>
    Undid,
    /// <summary>The model wrote no game.</summary>
    NotWritten,
}
