using System.Net;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Desktop.Offline;

/// <summary>An address typed for a server on this computer.</summary>
public static class LocalServerAddress
{
    /// <summary>
    /// Accepts an http or https address whose host is this computer (localhost or a loopback
    /// address); "127.0.0.1:8000" is read as http.
    /// </summary>
    public static bool TryParse(string text, out Uri address)
    {
        var typed = text.Trim();
        if (!typed.Contains("://", StringComparison.Ordinal)) typed = "http://" + typed;
        if (Uri.TryCreate(typed, UriKind.Absolute, out var parsed)
            && parsed.Scheme is "http" or "https"
            && (parsed.IsLoopback || IPAddress.TryParse(parsed.Host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip)))
        {
            address = parsed;
            return true;
        }

        address = null!;
        return false;
    }

    /// <summary>
    /// Saves a typed speech server address (<see cref="LocalVoiceConfig.SavedKey"/>): blank removes it, so the default
    /// decides; one on this computer is saved as parsed, not as typed. False, with nothing saved, for any other.
    /// </summary>
    public static bool Save(IUserSettings settings, string typed)
    {
        if (string.IsNullOrWhiteSpace(typed)) settings.Set(LocalVoiceConfig.SavedKey, null);
        else if (TryParse(typed, out var address)) settings.Set(LocalVoiceConfig.SavedKey, address.AbsoluteUri);
        else return false;
        return true;
    }
}
