namespace Cortex.Core.Desktop.Offline;

/// <summary>The words and links of adding an offline voice.</summary>
public static class OfflineVoiceText
{
    /// <summary>Windows' speech settings, where a voice for another language is added.</summary>
    public const string SpeechSettingsUri = "ms-settings:speech";
}
