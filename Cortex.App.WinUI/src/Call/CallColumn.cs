/*
 * A panel that stacks its children top to bottom. Their width is capped by one of three CallLayout
 * maximums, chosen by IsBubble, then IsLine, and otherwise the card width. The panel re-measures
 * when either flag changes, and also when CallLayout.Changed fires while it is loaded. The handler
 * is attached on Loaded and removed on Unloaded, so the static event does not keep an unloaded
 * column alive.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.Foundation;

namespace Cortex.App.Call;

/// <summary>
/// One transcript row's column: its children stacked top to bottom, no wider than the call's
/// bubble, line or card width (<see cref="CallLayout"/>); a bubble sits at the trailing edge.
/// </summary>
public sealed class CallColumn : Panel
{
    public static readonly DependencyProperty IsBubbleProperty = DependencyProperty.Register(
        nameof(IsBubble), typeof(bool), typeof(CallColumn), new PropertyMetadata(false, OnShapeChanged));

    public static readonly DependencyProperty IsLineProperty = DependencyProperty.Register(
        nameof(IsLine), typeof(bool), typeof(CallColumn), new PropertyMetadata(false, OnShapeChanged));

    public CallColumn()
    {
        Loaded += (_, _) => CallLayout.Changed += InvalidateMeasure;
        Unloaded += (_, _) => CallLayout.Changed -= InvalidateMeasure;
    }

    public bool IsBubble
    {
        get => (bool)GetValue(IsBubbleProperty);
        set => SetValue(IsBubbleProperty, value);
    }

    public bool IsLine
    {
        get => (bool)GetValue(IsLineProperty);
        set => SetValue(IsLineProperty, value);
    }

    /// <summary>
    /// IsBubble takes precedence, so setting both flags gives the bubble width.
    /// </summary>
    private double MaxColumn => IsBubble ? CallLayout.BubbleMaxWidth : IsLine ? CallLayout.LineMaxWidth : CallLayout.CardMaxWidth;

    private static void OnShapeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
        ((CallColumn)d).InvalidateMeasure();

    protected override Size MeasureOverride(Size availableSize)
    {
        var width = Math.Min(availableSize.Width, MaxColumn);
        double used = 0, height = 0;
        foreach (var child in Children)
        {
            // Children get the capped width but unlimited height, so each one reports its full
            // height.
            child.Measure(new Size(width, double.PositiveInfinity));
            used = Math.Max(used, child.DesiredSize.Width);
            height += child.DesiredSize.Height;
        }

        // For example, with 800 available, a 600 cap and a widest child of 420, the column asks
        // for 420. With infinite width it asks for exactly the widest child.
        return new Size(double.IsInfinity(availableSize.Width) ? used : Math.Min(availableSize.Width, Math.Max(used, 0)), height);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        var width = Math.Min(finalSize.Width, MaxColumn);
        double top = 0;
        foreach (var child in Children)
        {
            // Bubble children keep their own width and are pushed to the right edge. For example,
            // a 300-wide child in an 800 slot sits at left 500. Other children stretch to the
            // capped width from the left.
            var childWidth = IsBubble ? Math.Min(width, child.DesiredSize.Width) : width;
            var left = IsBubble ? finalSize.Width - childWidth : 0;
            child.Arrange(new Rect(left, top, childWidth, child.DesiredSize.Height));
            top += child.DesiredSize.Height;
        }

        // The column claims the whole slot, even when its children use less of it.
        return finalSize;
    }
}
