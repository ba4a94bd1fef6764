namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Where offline speaking goes: a voice server on this computer.</summary>
/// <param name="Url">The speaking address.</param>
public sealed record LocalVoiceConfig(Uri Url)
{
    /// <summary>Accepts an absolute http or https address, trimmed.</summary>
    public static bool TryParse(string text, out LocalVoiceConfig? config)
    {
        config = Uri.TryCreate(text.Trim(), UriKind.Absolute, out var url) && url.Scheme is "http" or "https"
            ? new(url)
            : null;
        return config is not null;
    }
}
