/*
 * Gives the button a subtle fill while IsActive is true and a transparent background otherwise,
 * reapplying it on each IsActive change and once on load.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Call;

/// <summary>A side pill of the call (keyboard, mic, sound): a button that reads as on while active.</summary>
public sealed class CallToggleButton : Button
{
    public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
        nameof(IsActive), typeof(bool), typeof(CallToggleButton), new PropertyMetadata(false, (d, _) => ((CallToggleButton)d).Reflect()));

    /// <summary>
    /// The default false never fires the change callback, so loading applies the first background.
    /// </summary>
    public CallToggleButton() => Loaded += (_, _) => Reflect();

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    /// <summary>
    /// A missing theme resource leaves an active button transparent too.
    /// </summary>
    private void Reflect() =>
        Background = IsActive && Application.Current.Resources.TryGetValue("SubtleFillColorSecondaryBrush", out var fill)
            ? (Brush)fill
            : new SolidColorBrush(Microsoft.UI.Colors.Transparent);
}
