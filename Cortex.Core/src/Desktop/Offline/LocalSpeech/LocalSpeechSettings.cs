namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Where offline listening goes: the speech server on this computer.</summary>
/// <param name="Url">The listening address.</param>
public sealed record LocalSpeechSettings(Uri Url)
{
    /// <summary>The variable that sets the listening address, ahead of the saved one.</summary>
    public const string Variable = "CORTEX_LOCAL_STT_URL";

    /// <summary>Used when neither the variable nor a saved address gives one.</summary>
    public static readonly Uri DefaultUrl = new("http://127.0.0.1:8000");

    /// <summary>Whether the address is one a speech server can listen on (http, https, ws or wss); any other
    /// saved or set address leaves local speech off.</summary>
    public bool Enabled => Url.IsAbsoluteUri && Url.Scheme is "http" or "https" or "ws" or "wss";

    /// <summary>The words the speech server is told to listen out for.</summary>
    public SpeechKeyterms Keyterms { get; init; } = SpeechKeyterms.None;

    /// <summary>The same server, listening out for these words as well.</summary>
    public LocalSpeechSettings WithKeyterms(SpeechKeyterms keyterms) => this with { Keyterms = Keyterms.Then(keyterms) };

    /// <summary>
    /// The variable when it is set to an absolute address, else the saved address, else
    /// <see cref="DefaultUrl"/>. A null environment reads the process's own.
    /// </summary>
    public static LocalSpeechSettings FromEnvironment(Func<string, string?>? environment, string? saved)
    {
        var read = environment ?? Environment.GetEnvironmentVariable;
        if (Uri.TryCreate(read(Variable)?.Trim(), UriKind.Absolute, out var set)) return new(set);
        return new(Uri.TryCreate(saved, UriKind.Absolute, out var stored) ? stored : DefaultUrl);
    }
}
