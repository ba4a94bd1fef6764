namespace Cortex.Core.Desktop.Offline;

/// <summary>Where an offline commands session is.</summary>
public enum OfflineSessionPhase
{
    /// <summary>No session is running.</summary>
    Idle,
    /// <summary>The session is listening for a command.</summary>
    Listening,
    /// <summary>The session is putting a question to the person.</summary>
    Asking,
    /// <summary>A change is being written on this computer.</summary>
    Writing,
    /// <summary>The written change has landed.</summary>
    Landed,
    /// <summary>Nothing can listen: no download, or no microphone.</summary>
    Unavailable,
}
