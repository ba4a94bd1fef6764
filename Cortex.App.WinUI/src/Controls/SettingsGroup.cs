using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Controls;

/// A card that groups settings-style rows: its content on the card's fill, with rounded corners.
public sealed class SettingsGroup : ContentControl
{
    public SettingsGroup()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        IsTabStop = false;
        CornerRadius = new CornerRadius(8);
        BorderThickness = new Thickness(1);
        if (Application.Current?.Resources is { } resources)
        {
            if (resources.TryGetValue("CardBackgroundFillColorDefaultBrush", out var fill)) Background = (Brush)fill;
            if (resources.TryGetValue("CardStrokeColorDefaultBrush", out var stroke)) BorderBrush = (Brush)stroke;
        }
    }
}
