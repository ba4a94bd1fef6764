using Cortex.App.Shell.Studio;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Theme;

/// <summary>
/// One of Studio's painted scenes, filling its box. The artwork is not in the first commit: the
/// scene is a blank placeholder.
/// </summary>
public sealed class StudioTextureView : Canvas
{
    public static readonly DependencyProperty TextureProperty = DependencyProperty.Register(
        nameof(Texture), typeof(StudioTexture), typeof(StudioTextureView), new PropertyMetadata(StudioTexture.Aubergine));

    public StudioTexture Texture
    {
        get => (StudioTexture)GetValue(TextureProperty);
        set => SetValue(TextureProperty, value);
    }
}
