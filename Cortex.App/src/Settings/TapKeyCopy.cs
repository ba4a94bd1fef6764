using System.Text.RegularExpressions;

using Cortex.Core.CallKey;

namespace Cortex.App.Settings;

/// <summary>
/// Rewrites copy that names the default tap keys so that it names the keys bound now,
/// keeping the settings row and the tour in step with a rebinding.
/// </summary>
public static partial class TapKeyCopy
{
    public static string For(string text, TapKeyBinding? binding)
    {
        if (binding == null) return text;
        // IgnoreCase can match any casing, so the match is lowered before it is compared. Anything
        // other than Ctrl or Alt can only be Right Shift, which is Send. A null binding leaves the
        // text as written.
        return DefaultKeyNames().Replace(text, match => binding.KeyOf(
            match.Value.ToLowerInvariant() switch
            {
                "right ctrl" => TapKey.Listen,
                "right alt" => TapKey.Dictation,
                _ => TapKey.Send,
            }).Label);
    }

    /// <summary>The default keys' names, as the copy writes them.</summary>
    [GeneratedRegex("Right Ctrl|Right Alt|Right Shift", RegexOptions.IgnoreCase)]
    private static partial Regex DefaultKeyNames();
}
