using System.Globalization;

namespace Cortex.Core.Sessions.Translate;

/// <summary>The languages translation starts from on this device.</summary>
public static class TranslateLanguages
{
    /// <summary>The system's display language as a two-letter code, such as "en".</summary>
    public static string SystemLanguage() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
}
