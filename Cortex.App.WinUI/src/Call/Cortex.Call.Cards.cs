/*
 * Formats short display strings and looks up brushes for the call's cards. The static helpers turn
 * weather values, labels, counts and tones into text, or into a brush found by key in the running
 * application's resources. OutcomeRow wraps one desktop task step and maps its outcome to a glyph,
 * an ink and a word. Done and Confirmed share a glyph and an ink but get different words. Every
 * ink lookup needs Application.Current to hold the named resource keys.
 */
using Cortex.App.Shared;
using Cortex.Core.Voice;
using Cortex.Wire.Desktop;
using Cortex.Wire.Voice;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Call;

/// <summary>
/// The small pieces of text and ink the call's cards draw with.
/// </summary>
public static class CardText
{
    public const string Rain = "Rain";
    public const string Humidity = "Humidity";
    public const string Wind = "Wind";

    /// <summary>
    /// A null input gives an empty string, and invariant casing keeps the result the same in every
    /// culture.
    /// </summary>
    public static string Upper(string? text) => text?.ToUpperInvariant() ?? "";

    public static string Unit(string unit) => WeatherText.Symbol(unit);

    public static string Temperature(string temperature, string unit) =>
        WeatherText.Temperature(temperature, unit);

    public static string Labelled(string label, string value) => label + " " + value;

    /// <summary>
    /// A null day still yields the prefix and degree sign, as "H °"; a High of 21 gives "H 21°".
    /// </summary>
    public static string High(WeatherDay? day) => "H " + day?.High + "°";

    public static string Low(WeatherDay? day) => "L " + day?.Low + "°";

    public static string Degrees(string value) => value + "°";

    /// <summary>
    /// Keeps at most the first three characters: "Tuesday" becomes "Tue", "Mo" stays "Mo", and null
    /// becomes "".
    /// </summary>
    public static string Prefix(string? text) =>
        text is null
            ? ""
            : text.Length <= 3
                ? text
                : text[..3];

    public static string Recent(int count) => $"{count} recent";

    public static string Distance(string value) => "· " + value;

    public static string Ranking(string value) => "#" + value;

    /// <summary>
    /// The cast assumes the resource stored under the key is a Brush.
    /// </summary>
    public static Brush Ink(string key) => (Brush)Application.Current.Resources[key];

    /// <summary>
    /// Any tone not listed here falls back to the tertiary text brush.
    /// </summary>
    public static Brush ToneInk(Tone tone) => Ink(tone switch
    {
        Tone.Danger => "DangerBrush",
        Tone.Warning => "WarningBrush",
        Tone.Success => "SuccessBrush",
        Tone.Accent => "AccentBrush",
        Tone.Primary => "TextPrimaryBrush",
        Tone.Secondary => "TextSecondaryBrush",
        _ => "TextTertiaryBrush",
    });

    /// <summary>
    /// Whitespace-only text counts as empty, so (" ", "Paris") gives "Paris", and two blanks give
    /// "".
    /// </summary>
    public static string FirstNonEmpty(string? first, string? second) =>
        !string.IsNullOrWhiteSpace(first)
            ? first
            : !string.IsNullOrWhiteSpace(second)
                ? second
                : "";
}

/// <summary>
/// One step of a desktop task as its card shows it: the reason, a glyph, its ink and a word
/// for how it turned out.
/// </summary>
public sealed record OutcomeRow(DesktopTaskCardStep Step)
{
    public string Why => Step.Why;

    public string Glyph => Step.Outcome switch
    {
        DesktopStepOutcome.Done or DesktopStepOutcome.Confirmed => "\uE930",
        DesktopStepOutcome.NotYet or DesktopStepOutcome.Unconfirmed => "\uE9CE",
        DesktopStepOutcome.Failed => "\uE7BA",
        DesktopStepOutcome.Declined => "\uE711",
        DesktopStepOutcome.Skipped => "\uE738",
        _ => "\uEA3A",
    };

    /// <summary>
    /// Declined, Skipped and unknown outcomes share the tertiary ink even though their glyphs
    /// differ.
    /// </summary>
    public Brush Ink => CardText.Ink(Step.Outcome switch
    {
        DesktopStepOutcome.Done or DesktopStepOutcome.Confirmed => "AccentBrush",
        DesktopStepOutcome.NotYet or DesktopStepOutcome.Unconfirmed => "WarningBrush",
        DesktopStepOutcome.Failed => "DangerBrush",
        _ => "TextTertiaryBrush",
    });

    /// <summary>
    /// Done has no word of its own, so it and any unlisted outcome give an empty string.
    /// </summary>
    public string Word => Step.Outcome switch
    {
        DesktopStepOutcome.Confirmed => "confirmed",
        DesktopStepOutcome.NotYet => "not yet",
        DesktopStepOutcome.Unconfirmed => "couldn't confirm",
        DesktopStepOutcome.Failed => "didn't happen",
        DesktopStepOutcome.Declined => "you declined it",
        DesktopStepOutcome.Skipped => "skipped",
        _ => "",
    };
}
