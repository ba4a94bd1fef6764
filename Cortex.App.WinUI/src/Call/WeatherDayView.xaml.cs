using Cortex.Wire.Voice;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>One day of a weather card's forecast: its short name, the weather, the high and the low.</summary>
public sealed partial class WeatherDayView : UserControl
{
    public static readonly DependencyProperty DayProperty = DependencyProperty.Register(
        nameof(Day), typeof(WeatherDay), typeof(WeatherDayView),
        new PropertyMetadata(null, (d, _) => ((WeatherDayView)d).Reflect()));

    public WeatherDayView() => InitializeComponent();

    public WeatherDay? Day
    {
        get => (WeatherDay?)GetValue(DayProperty);
        set => SetValue(DayProperty, value);
    }

    private void Reflect()
    {
        Root.DataContext = Day;
        DayName.Text = CardText.Prefix(Day?.Day);
        High.Text = CardText.High(Day);
        Low.Text = CardText.Low(Day);
    }
}
