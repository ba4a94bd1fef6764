using System.Collections.Generic;
using System.Linq;
using Cortex.Core.Desktop;

namespace Cortex.App.Modes;

/// <summary>
/// The one-time hints: what a mode does and how to leave it, shown the first time it's taken,
/// then remembered as seen in the key-value store.
/// </summary>
public sealed class ModeTips
{
	private IKeyValueStore? store;

	public const string HintsSeenKey = "cortex_mode_hints_seen";

	public ModeTips(IKeyValueStore? store) => this.store = store;

	/// <summary>The hint to show for taking this mode, now, the one time anyone takes it; null once seen.</summary>
	public string? TakeHint(CortexMode mode)
	{
		// Without a store the seen list can't be kept, so no hint is ever shown. Modes with no
		// hint never enter the list.
		if (store is null || Hint(mode) is not { } hint) return null;

		var seen = Seen();
		var id = Id(mode);
		if (seen.Contains(id)) return null;
		// The mode is marked seen before the hint is returned, so a second call returns null. For
		// example, "translate" becomes "translate,dictate".
		store.SetString(HintsSeenKey, string.Join(",", seen.Append(id)));
		return hint;
	}

	/// <summary>Forgets which hints were seen, so each shows again.</summary>
	public void Reset() => store?.Remove(HintsSeenKey);

	public static string? Hint(CortexMode mode) => mode switch
	{
		CortexMode.Translate => "Speak in either language. Tap here to change languages or stop.",
		CortexMode.Dictate => "Speak and the assistant types where your cursor is. Tap Stop when you're done.",
		CortexMode.Desktop => "Ask for what you want done on this computer. Tap Turn off to take back control.",
		CortexMode.Coding => "Ask about your code or give your coding agent a task. Tap Turn off to go back to talking.",
		_ => null,
	};

	/// The mode's short name, as the seen list keeps it.
	public static string Id(CortexMode mode) => mode switch
	{
		CortexMode.Talk => "talk",
		CortexMode.Translate => "translate",
		CortexMode.Dictate => "dictate",
		CortexMode.Desktop => "desktop",
		CortexMode.Coding => "coding",
		_ => "meeting",
	};

	/// <summary>
	/// Blank entries are dropped and spaces trimmed. A missing key gives an empty list.
	/// </summary>
	private List<string> Seen() => (store?.GetString(HintsSeenKey) ?? "")
		.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries).ToList();
}
