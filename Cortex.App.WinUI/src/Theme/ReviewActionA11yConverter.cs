using Microsoft.UI.Xaml.Data;

namespace Cortex.App.Theme;

/// <summary>What a screen reader says for a Review button: "Review" and the title of what it reviews.</summary>
public sealed partial class ReviewActionA11yConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
        => value is string { Length: > 0 } title ? "Review " + title : "Review";

    public object ConvertBack(object value, Type targetType, object parameter, string language)
        => throw new NotSupportedException();
}
