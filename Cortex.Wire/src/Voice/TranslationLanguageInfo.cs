namespace Cortex.Wire.Voice;

/// <summary>How fully a translation language is voiced: spoken, spoken as a preview, or captions only.</summary>
public enum TranslationVoiceTier
{
	Voice,
	Preview,
	Captions,
}

public sealed record TranslationLanguageInfo(string Code, string Name, TranslationVoiceTier Tier);
