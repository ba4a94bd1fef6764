using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Shared;

/// <summary>The app's brushes by name, and the brush each tone is drawn in.</summary>
public static class Ink
{
    /// <summary>The brush the application's resources hold under the key.</summary>
    public static Brush Resource(string key) => (Brush)Application.Current.Resources[key];

    public static Brush ToneBrush(Tone tone) => Resource(tone switch
    {
        Tone.Primary => "TextPrimaryBrush",
        Tone.Secondary => "TextSecondaryBrush",
        Tone.Tertiary => "TextTertiaryBrush",
        Tone.Accent => "AccentBrush",
        Tone.AccentDim => "AccentDimBrush",
        Tone.Success => "SuccessBrush",
        Tone.Warning => "WarningBrush",
        _ => "DangerBrush",
    });
}
