/*
 * Builds a tile of size by size. If the logo's icon URL parses as an absolute URI, the tile shows
 * that image filling the square. Otherwise it shows the name's first letter in upper case at half
 * the tile size. The tile is then clipped with rounded corners.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;

namespace Cortex.App.Shared;

/// <summary>An app's logo as a square tile: its icon when it has one, otherwise its initial.</summary>
public sealed class AppLogoTile : Grid
{
    public AppLogoTile(AppLogo logo, double size)
    {
        Width = size;
        Height = size;
        // A null or empty URL, or a relative or malformed one, falls back to the initial. An empty
        // name gives an empty text.
        if (logo.IconUrl is { Length: > 0 } url && Uri.TryCreate(url, UriKind.Absolute, out var uri))
        {
            Children.Add(new Image { Source = new BitmapImage(uri), Stretch = Microsoft.UI.Xaml.Media.Stretch.UniformToFill });
        }
        else
        {
            Children.Add(new TextBlock
            {
                Text = logo.Name.Length > 0 ? logo.Name[..1].ToUpperInvariant() : string.Empty,
                FontSize = size / 2,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
            });
        }
        RoundedClip.Set(this, 0, 0, size, size, 8);
    }
}
