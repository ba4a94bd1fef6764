using System.Globalization;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Shared;

/// The app's brushes by resource key and by tone.
public static class Ink
{
    /// The brush the app's resources hold under the key.
    public static Brush Resource(string key) => (Brush)Application.Current.Resources[key];

    /// The brush a tone is drawn in.
    public static Brush ToneBrush(Tone tone) => Resource(tone switch
    {
        Tone.Secondary => "TextSecondaryBrush",
        Tone.Tertiary => "TextTertiaryBrush",
        Tone.Accent => "AccentBrush",
        Tone.AccentDim => "AccentDimBrush",
        Tone.Success => "SuccessBrush",
        Tone.Warning => "WarningBrush",
        Tone.Danger or Tone.Destructive => "DangerBrush",
        _ => "TextPrimaryBrush",
    });

    /// "NOTIFICATION ALERTS" reads "Notification alerts": the first letter kept upper, the rest lower.
    public static string SentenceCase(string text) =>
        text.Length == 0 ? text : char.ToUpper(text[0], CultureInfo.CurrentCulture) + text[1..].ToLower(CultureInfo.CurrentCulture);
}
