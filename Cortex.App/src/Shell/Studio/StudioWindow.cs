using Cortex.Core.Desktop;

namespace Cortex.App.Shell.Studio;

/// <summary>
/// Which window the assistant opens, narrow or in Studio, for the people helping test it.
/// </summary>
/// <remarks>
/// <para>
/// <b>On by default.</b> The narrow window is the assistant's build and the overlay's host
/// too, but this is a checkout for testing, and the window people are meant to evaluate is
/// Studio. A stored preference or the environment variable overrides the default, and the
/// variable wins over the stored value; <c>0</c> restores the narrow window.
/// </para>
/// <para>
/// A window, not a forced screen: a resize is the first gesture people make, and there
/// are too many entry points to force just one.
/// </para>
/// </remarks>
public static class StudioWindow
{
    /// <summary>The switch, by name.</summary>
    public const string DefaultsKey = "mac_studio_window";

    /// <summary>The same switch for a developer already using <c>CORTEX_*</c>.</summary>
    public const string EnvironmentKey = "CORTEX_STUDIO_WINDOW";

    /// <summary>The default, named rather than left as a bare value at its one read.</summary>
    /// <remarks>
    /// Deliberately chosen so that every entry point lands in Studio: the packaged name,
    /// running without arguments, and even a bare <c>--app --view shell</c> bring-up that
    /// left the narrow window on. There is no well-defined useful bring-up that means
    /// "narrow", which is why this is not merely a weighted tie-break.
    ///
    /// Making it a flag is what lets a test say which window the ordinary entry point
    /// opens.
    /// </remarks>
    public const bool IsOnByDefault = true;

    /// <summary>
    /// Whether the assistant opens in the narrow window rather than in Studio: the negation
    /// of <see cref="IsOn"/>, named so the one read of what the flag is for says it at the
    /// other polarity as well, rather than leaving every reader to invert in their head.
    /// </summary>
    public static bool IsOff => !IsOn;

    /// <summary>
    /// Whether this launch opens Studio, as read at startup.
    /// </summary>
    public static bool IsOn { get; private set; } = IsOnByDefault;

    /// <summary>
    /// Reads the choice once, at startup, where the shell selects the window.
    /// </summary>
    public static void Read(IKeyValueStore? store, string? environment) =>
        IsOn = Resolve(store?.GetString(DefaultsKey), environment);

    /// <summary>
    /// The choice, decided from the two sources.
    /// </summary>
    public static bool Resolve(string? stored, string? environment)
    {
        // The environment is checked first, so it overrides a stored value. A value it cannot
        // parse, such as "yes", does not force anything, and the stored value is used instead.
        if (Parse(environment) is { } forced)
        {
            return forced;
        }

        // When neither source parses, including when both are null, the result is the default,
        // which is on.
        return Parse(stored) ?? IsOnByDefault;
    }

    /// <summary>
    /// The value is trimmed and lowercased first, so " TRUE " reads as true. Any other text,
    /// including empty, "on" or "yes", reads as unset.
    /// </summary>
    private static bool? Parse(string? value) => value?.Trim().ToLowerInvariant() switch
    {
        "1" or "true" => true,
        "0" or "false" => false,
        _ => null,
    };
}
