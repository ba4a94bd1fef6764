using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A pill button's label: its text, or a small ring in its place while the press is being sent.</summary>
public sealed class CallPillLabel : Grid
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(CallPillLabel), new PropertyMetadata(null, (d, e) => ((CallPillLabel)d).label.Text = e.NewValue as string ?? ""));

    public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
        nameof(IsBusy), typeof(bool), typeof(CallPillLabel), new PropertyMetadata(false, (d, _) => ((CallPillLabel)d).Reflect()));

    private readonly TextBlock label = new() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
    private readonly ProgressRing ring = new() { Width = 14, Height = 14, IsActive = false, Visibility = Visibility.Collapsed };

    public CallPillLabel()
    {
        // The text keeps its place while busy, so the pill does not change size.
        Children.Add(label);
        Children.Add(ring);
    }

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool IsBusy
    {
        get => (bool)GetValue(IsBusyProperty);
        set => SetValue(IsBusyProperty, value);
    }

    private void Reflect()
    {
        label.Opacity = IsBusy ? 0 : 1;
        ring.IsActive = IsBusy;
        ring.Visibility = IsBusy ? Visibility.Visible : Visibility.Collapsed;
    }
}
