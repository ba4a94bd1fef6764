using System.Globalization;
using Cortex.Core.Features.Privacy;

namespace Cortex.Core.Features.VoiceStyle;

/// <summary>
/// The assistant's voice style as the settings hold it: the voice it speaks in, how fast, the
/// language it listens for, and whether it speaks expressively.
/// </summary>
public sealed record MintVoiceSettings(string Voice, double TtsSpeed, string Language, bool Expressive)
{
    public const string VoiceKey = "voice_style.voice";
    public const string SpeedKey = "voice_style.speed";
    public const string LanguageKey = "voice_style.language";
    public const string ExpressivityKey = "voice_style.expressivity";

    /// <summary>The voice spoken in when the settings name none.</summary>
    public const string DefaultVoice = "default";

    /// <summary>The language listened for when the settings name none.</summary>
    public const string DefaultLanguage = "en";

    /// <summary>The language code that listens for several languages at once, switching between them.</summary>
    public const string AnyLanguage = "multi";

    /// <summary>
    /// Reads the style from the settings; with code switching on the assistant listens for any
    /// language rather than the one set. A speed that is missing or not a number reads as 1.
    /// </summary>
    public static MintVoiceSettings From(IUserSettings settings, bool expressivity = false, bool codeSwitching = false)
    {
        var speed = double.TryParse(settings.Get(SpeedKey), NumberStyles.Float, CultureInfo.InvariantCulture, out var set) && set > 0 ? set : 1.0;
        var language = codeSwitching ? AnyLanguage : settings.Get(LanguageKey) ?? DefaultLanguage;
        return new MintVoiceSettings(settings.Get(VoiceKey) ?? DefaultVoice, speed, language, expressivity);
    }
}
