using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Theme;

/// <summary>Which surface a texture is laid out for.</summary>
public enum RebrandTextureLayout
{
    HomeHeader,
    Call,
}

/// <summary>
/// The painted field a surface stands on (the call's stage, the home header). The artwork is not in
/// the first commit: the field is a blank placeholder of the layout's size.
/// </summary>
public sealed class RebrandTexture : Canvas
{
    public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register(
        nameof(Layout), typeof(RebrandTextureLayout), typeof(RebrandTexture), new PropertyMetadata(RebrandTextureLayout.Call));

    public RebrandTextureLayout Layout
    {
        get => (RebrandTextureLayout)GetValue(LayoutProperty);
        set => SetValue(LayoutProperty, value);
    }
}
