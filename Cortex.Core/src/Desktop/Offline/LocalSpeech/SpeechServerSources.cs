namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The places a speech server may be, in the order one is taken: a developer's own build named by
/// CORTEX_SPEECH_SERVER, the one installed in the home folder, and the one carried with this build.
/// </summary>
public sealed class SpeechServerSources
{
    private readonly IReadOnlyList<(string From, string Folder)> places;

    public SpeechServerSources(IReadOnlyList<(string From, string Folder)> places) => this.places = places;

    public static SpeechServerSources For(string carried, string home, Func<string, string?> environment)
    {
        var places = new List<(string, string)>();
        var developer = environment("CORTEX_SPEECH_SERVER");
        if (!string.IsNullOrWhiteSpace(developer)) places.Add(("developer", developer));
        places.Add(("installed", home));
        places.Add(("carried", carried));
        return new SpeechServerSources(places);
    }

    /// <summary>The first place holding a server, and which place that is; nulls when none does.</summary>
    public (SpeechServerManifest? Server, string? From) Find()
    {
        foreach (var (from, folder) in places)
        {
            if (SpeechServerManifest.Read(folder) is { } server) return (server, from);
        }
        return (null, null);
    }
}
