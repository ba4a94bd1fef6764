using Cortex.App.Shell.Studio;
using Cortex.App.Theme;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using System.Globalization;
using static Microsoft.UI.Xaml.Controls.Grid;
using static Microsoft.UI.Xaml.LineStackingStrategy;
using static Microsoft.UI.Xaml.TextTrimming;
using static Microsoft.UI.Xaml.TextWrapping;
using static Microsoft.UI.Xaml.VerticalAlignment;

namespace Cortex.App.PhotoBooth;

/// <summary>
/// Photo Booth's typographic idiom: a display voice for headings and the wordmark,
/// and a quiet monospaced, uppercase voice for labels, counters, timers and eyebrows.
/// </summary>
internal static class PhotoBoothBrand
{
    /// <summary>
    /// CharacterSpacing counts thousandths of an em, so -20 tightens display text by 0.02 em per
    /// character (about 0.44 px at size 22), and the eyebrow's 30 opens it by 0.03 em.
    /// </summary>
    private const int DisplayTracking = -20;
    private const int EyebrowTracking = 30;
    /// <summary>
    /// Line height as a fraction of font size: size 22 gives Math.Round(20.24) = 20.
    /// BlockLineHeight forces every line to exactly that height.
    /// </summary>
    private const double DisplayLeading = 0.92;

    /// <summary>A display run in the given colour.</summary>
    public static TextBlock Display(double size, Brush foreground, string? text = null) => new()
    {
        FontFamily = Res.Get<FontFamily>("RebrandDisplayFont"),
        FontWeight = FontWeights.SemiBold,
        FontSize = size,
        CharacterSpacing = DisplayTracking,
        LineHeight = System.Math.Round(size * DisplayLeading),
        LineStackingStrategy = BlockLineHeight,
        TextWrapping = Wrap,
        Foreground = foreground,
        Text = text ?? "",
    };

    /// <summary>
    /// Re-sizes a display run, keeping its leading in step with its size.
    /// </summary>
    public static void Resize(TextBlock display, double size)
    {
        // An equal size returns early, leaving FontSize and LineHeight untouched.
        if (display.FontSize == size)
        {
            return;
        }

        display.FontSize = size;
        display.LineHeight = System.Math.Round(size * DisplayLeading);
    }

    /// <summary>A small, tracked, uppercase mono label. A caller picks a <b>Brush</b>.</summary>
    public static TextBlock Eyebrow(Brush foreground, string? text = null, double? size = null) => new()
    {
        FontFamily = Res.Get<FontFamily>("RebrandMonoFont"),
        FontWeight = FontWeights.Medium,
        FontSize = size ?? Res.Size("TagSize"),
        CharacterSpacing = EyebrowTracking,
        TextWrapping = NoWrap,
        TextTrimming = CharacterEllipsis,
        Foreground = foreground,
        Text = Caps(text),
    };

    /// <summary>
    /// Rewrites an eyebrow, carrying the label's <b>AutomationProperties.Name</b>
    /// alongside the glyphs. Call this — never assign <b>.Text</b> directly — so
    /// assistive technology never reads a stale value.
    /// </summary>
    public static void SetEyebrow(TextBlock label, string text)
    {
        // The glyphs are uppercased, but the automation name keeps the caller's casing, so a
        // screen reader reads words rather than capitals.
        label.Text = Caps(text);
        AutomationProperties.SetName(label, text ?? "");
    }

    /// <summary>The transform every mono eyebrow applies.</summary>
    public static string Caps(string? text) => text?.ToUpper(CultureInfo.CurrentCulture) ?? "";

    /// <summary>
    /// The wordmark, drawn from the host's own Brilalin wordmark geometry.
    /// </summary>
    public static FrameworkElement Wordmark(double height, Brush fill)
    {
        // Uniform stretch fits the geometry into the box without distortion. Width follows the
        // 1430:273 aspect, so a height of 20 gives a width of about 104.8.
        var wordmark = new Microsoft.UI.Xaml.Shapes.Path
        {
            Data = (Geometry)Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(typeof(Geometry), BrilalinWordmark.Whole),
            Stretch = Microsoft.UI.Xaml.Media.Stretch.Uniform,
            Fill = fill,
            Height = height,
            // The wordmark's own aspect.
            Width = height * 1430d / 273d,
            VerticalAlignment = Center,
        };
        // The path carries no text of its own, so this name is all that assistive technology can
        // announce.
        AutomationProperties.SetName(wordmark, "Brilalin");
        return wordmark;
    }
}
