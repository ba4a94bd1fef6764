/*
 * Holds the fixed table of translation languages, where each entry has a code, an English name and
 * a voice tier, along with a list of codes derived from it and an alias map. Language normalizes a
 * raw tag by trimming and lowercasing it, then keeping the part before the first hyphen or
 * underscore. It returns that part if Info contains it, otherwise the alias target, and otherwise
 * null.
 */
using System.Collections.ObjectModel;

namespace Cortex.Wire.Voice;

public static class TranslationLanguages
{
	/// <summary>
	/// Language never produces this value: "auto" is neither in Info nor in Aliases, so
	/// Language("auto") returns null.
	/// </summary>
	public const string Detect = "auto";
	public const string EarlyVoicesFlag = "translate_early_voices";
	public const string StartTool = "start_translation";

	/// <summary>
	/// Holds 53 entries, English first and then the rest sorted by code. Every code is two
	/// lowercase letters, which matches what Language yields after lowercasing. The
	/// ReadOnlyCollection wrapper stops callers from casting the list back and changing it.
	/// </summary>
	public static readonly IReadOnlyList<TranslationLanguageInfo> Info = new ReadOnlyCollection<TranslationLanguageInfo>([
		new TranslationLanguageInfo("en", "English", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("af", "Afrikaans", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("ar", "Arabic", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("be", "Belarusian", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("bg", "Bulgarian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("bn", "Bengali", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("bs", "Bosnian", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("ca", "Catalan", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("cs", "Czech", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("da", "Danish", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("de", "German", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("el", "Greek", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("es", "Spanish", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("et", "Estonian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("fa", "Persian", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("fi", "Finnish", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("fr", "French", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("gl", "Galician", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("gu", "Gujarati", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("he", "Hebrew", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("hi", "Hindi", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("hr", "Croatian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("hu", "Hungarian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("id", "Indonesian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("it", "Italian", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("ja", "Japanese", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("kn", "Kannada", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("ko", "Korean", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("lt", "Lithuanian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("lv", "Latvian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("mk", "Macedonian", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("mr", "Marathi", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("ms", "Malay", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("nl", "Dutch", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("no", "Norwegian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("pl", "Polish", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("pt", "Portuguese", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("ro", "Romanian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("ru", "Russian", TranslationVoiceTier.Voice),
		new TranslationLanguageInfo("sk", "Slovak", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("sl", "Slovenian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("sr", "Serbian", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("sv", "Swedish", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("ta", "Tamil", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("te", "Telugu", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("th", "Thai", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("tl", "Tagalog", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("tr", "Turkish", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("uk", "Ukrainian", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("vi", "Vietnamese", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("xh", "Xhosa", TranslationVoiceTier.Captions),
		new TranslationLanguageInfo("zh", "Chinese", TranslationVoiceTier.Preview),
		new TranslationLanguageInfo("zu", "Zulu", TranslationVoiceTier.Captions),
	]);

	/// <summary>
	/// Static field initializers run in textual order, so Info must stay above this line; moved
	/// above it, Info would still be null here. The array is built once and keeps Info's order, so
	/// "en" comes first.
	/// </summary>
	public static readonly IReadOnlyList<string> All = Info.Select(language => language.Code).ToArray();

	/// <summary>
	/// Each target (no, he, id, tl, zh) is a code present in Info. The default comparer is
	/// case-sensitive, which works because Language lowercases its input before the lookup.
	/// </summary>
	public static readonly IReadOnlyDictionary<string, string> Aliases = new Dictionary<string, string>
	{
		["nb"] = "no",
		["nn"] = "no",
		["iw"] = "he",
		["in"] = "id",
		["fil"] = "tl",
		["yue"] = "zh",
		["cmn"] = "zh",
		["zho"] = "zh",
		["jw"] = "id",
	};

	/// <summary>
	/// Scans Info with an exact, case-sensitive match and returns null when no entry matches, which
	/// Language relies on.
	/// </summary>
	public static TranslationLanguageInfo Find(string code) => Info.FirstOrDefault(language => language.Code == code);

	public static string Language(string raw)
	{
		// A null input gives null instead of throwing at Trim.
		if (raw is null) return null;
		// Invariant lowercasing keeps the result the same under every current culture.
		var lower = raw.Trim().ToLowerInvariant();
		// Only the primary subtag is kept: " PT_br" gives "pt_br" and then "pt". Empty or blank
		// input leaves "", which then matches nothing and returns null.
		var primary = lower.Split('-', '_')[0];
		// A direct code takes priority over the alias map.
		if (Find(primary) is not null) return primary;
		// For example, "nb-NO" becomes "nb", which is not in Info, so the alias gives "no". "fil"
		// maps to "tl", and an unknown tag such as "xx" returns null.
		return Aliases.TryGetValue(primary, out string alias) ? alias : null;
	}
}
