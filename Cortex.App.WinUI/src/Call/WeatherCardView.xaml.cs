using Cortex.App.ViewModels;
using Cortex.Wire.Voice;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>A weather turn's card: the place, the temperature now, rain, humidity and wind, and the days ahead.</summary>
public sealed partial class WeatherCardView : UserControl
{
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(WeatherCardView),
        new PropertyMetadata(null, (d, _) => ((WeatherCardView)d).Reflect()));

    public WeatherCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    /// <summary>The forecast the entry carries.</summary>
    public WeatherCard? Card => Entry?.Payload as WeatherCard;

    /// <summary>Today's line of the forecast, when it has one.</summary>
    public WeatherDay? Today => Card?.Forecast.FirstOrDefault();

    private void Reflect()
    {
        Root.DataContext = Card;
        Temperature.Text = Card is { } card ? CardText.Temperature(card.Temperature, card.Unit) : "";
    }
}
