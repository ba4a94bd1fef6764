/*
 * Defines the JSON shape of a weather card and its forecast days, carrying every value as
 * display-ready text. Required fields default to empty strings and an empty forecast, so a payload
 * that leaves them out still deserializes. Precipitation, humidity and wind stay null when absent.
 */
using System.Text.Json.Serialization;

namespace Cortex.Wire.Voice;

/// <summary>The forecast a call's weather card draws: where, now, and the days ahead.</summary>
public sealed record WeatherCard
{
    [JsonPropertyName("location")]
    public string Location { get; init; } = string.Empty;

    /// <summary>
    /// Text rather than a number, so it is shown as sent; Unit says which scale it is on.
    /// </summary>
    [JsonPropertyName("temperature")]
    public string Temperature { get; init; } = string.Empty;

    /// <summary>"Fahrenheit" or "Celsius".</summary>
    [JsonPropertyName("unit")]
    public string Unit { get; init; } = string.Empty;

    [JsonPropertyName("weather")]
    public string Weather { get; init; } = string.Empty;

    [JsonPropertyName("precipitation")]
    public string? Precipitation { get; init; }

    [JsonPropertyName("humidity")]
    public string? Humidity { get; init; }

    [JsonPropertyName("wind")]
    public string? Wind { get; init; }

    [JsonPropertyName("forecast")]
    public IReadOnlyList<WeatherDay> Forecast { get; init; } = [];
}

/// <summary>One day of a weather card's forecast.</summary>
public sealed record WeatherDay
{
    [JsonPropertyName("day")]
    public string Day { get; init; } = string.Empty;

    [JsonPropertyName("weather")]
    public string Weather { get; init; } = string.Empty;

    [JsonPropertyName("high")]
    public string High { get; init; } = string.Empty;

    /// <summary>
    /// Like High, kept as text in the card's unit.
    /// </summary>
    [JsonPropertyName("low")]
    public string Low { get; init; } = string.Empty;
}
