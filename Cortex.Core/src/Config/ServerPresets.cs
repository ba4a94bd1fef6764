namespace Cortex.Core.Config;

/// <summary>A server the app knows by name, by the address of its API.</summary>
public sealed record ServerPreset(string Title, Uri ApiBaseUrl);

/// <summary>The known servers, and which one a config points at.</summary>
public static class ServerPresets
{
    /// <summary>The assistant's stand-in on this machine, where a config with nothing saved or set points.</summary>
    public static readonly ServerPreset Local = new("local", new Uri(AppConfig.LocalBase));

    public static IReadOnlyList<ServerPreset> All { get; } = [Local];

    /// <summary>The known server the config's API address is; null for any other address.</summary>
    public static ServerPreset? Match(AppConfig config) =>
        All.FirstOrDefault(preset => preset.ApiBaseUrl == config.ApiBaseUrl);

    /// <summary>The known server's title; "custom" for an address that is none of them.</summary>
    public static string Title(ServerPreset? preset) => preset?.Title ?? "custom";
}
