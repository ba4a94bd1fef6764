namespace Cortex.Core.Desktop.Music;

/// <summary>The music services' names as a person reads them.</summary>
public static class MusicServices
{
    public static string DisplayName(MusicService service) => service switch
    {
        MusicService.IHeartRadio => "iHeartRadio",
        MusicService.Spotify => "Spotify",
        _ => "Spotify (legacy)",
    };

    /// <summary>The service a name stands for; null for a name that is none of them.</summary>
    public static MusicService? FromDisplayName(string? name) =>
        Enum.GetValues<MusicService>().Where(service => DisplayName(service) == name)
            .Select(service => (MusicService?)service).FirstOrDefault();
}
