using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.Foundation;

namespace Cortex.App.Pages.Home;

/// <summary>
/// "The words get the room they need" row. When the words get at least
/// <see cref="NarrowestWords"/> next to the control, they sit beside it and the control
/// goes to the far end. Otherwise the words take the full width and the control stacks
/// below them at the start.
/// </summary>
public sealed class DemoSettingRow : Panel
{
    private const double Gap = 32;
    private const double StackedGap = 12;
    private const double NarrowestWords = 300;
    /// <summary>
    /// Set by measure and read by arrange, so arrange follows the last measure's choice.
    /// </summary>
    private bool beside = true;

    protected override Size MeasureOverride(Size available)
    {
        if (Children.Count < 2) return MeasureWordsAlone(available);
        var words = Children[0];
        var control = Children[1];

        // Measured first because its width decides how much room the words get.
        control.Measure(new Size(available.Width, double.PositiveInfinity));
        var controlSize = control.DesiredSize;

        // Infinite width falls back to a fixed room for the words beside the control.
        var width = double.IsInfinity(available.Width) ? 332 + controlSize.Width : available.Width;
        // Beside only when the words keep at least 300 after the control and gap. For example,
        // width 500 and control 140 give 500 - 140 - 32 = 328, so beside. Infinite width yields
        // exactly 300.
        beside = width - controlSize.Width - Gap >= NarrowestWords;
        if (beside)
        {
            words.Measure(new Size(width - controlSize.Width - Gap, double.PositiveInfinity));
            return new Size(width, Math.Max(words.DesiredSize.Height, controlSize.Height));
        }

        words.Measure(new Size(width, double.PositiveInfinity));
        return new Size(width, words.DesiredSize.Height + StackedGap + controlSize.Height);
    }

    protected override Size ArrangeOverride(Size final)
    {
        if (Children.Count < 2)
        {
            if (Children.Count == 1) Children[0].Arrange(new Rect(0, 0, final.Width, final.Height));
            return final;
        }
        var words = Children[0];
        var control = Children[1];
        var wordsHeight = words.DesiredSize.Height;
        var controlSize = control.DesiredSize;
        if (beside)
        {
            // Max(0) stops a negative width when arranged narrower than measured.
            words.Arrange(new Rect(0, (final.Height - wordsHeight) / 2, Math.Max(0, final.Width - controlSize.Width - Gap), wordsHeight));
            control.Arrange(new Rect(final.Width - controlSize.Width, (final.Height - controlSize.Height) / 2, controlSize.Width, controlSize.Height));
        }
        else
        {
            words.Arrange(new Rect(0, 0, final.Width, wordsHeight));
            // When stacked, the control is capped at the row width.
            control.Arrange(new Rect(0, wordsHeight + StackedGap, Math.Min(controlSize.Width, final.Width), controlSize.Height));
        }
        return final;
    }

    private Size MeasureWordsAlone(Size available)
    {
        if (Children.Count == 0) return default;
        Children[0].Measure(available);
        return Children[0].DesiredSize;
    }
}
