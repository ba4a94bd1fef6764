namespace Cortex.Core.Desktop.Music;

/// <summary>A player the assistant can open when nothing is playing.</summary>
public enum MusicService
{
    IHeartRadio,
    Spotify,

    /// <summary>Spotify as an older setting named it; shown and chosen as Spotify.</summary>
    SpotifyLegacy,
}
