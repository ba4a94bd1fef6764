using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace Cortex.App.Theme;

/// <summary>Shows an element for true and collapses it for anything else.</summary>
public sealed partial class FalseToCollapsedConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
        => value is true ? Visibility.Visible : Visibility.Collapsed;

    public object ConvertBack(object value, Type targetType, object parameter, string language)
        => value is Visibility.Visible;
}
