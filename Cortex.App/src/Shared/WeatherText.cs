namespace Cortex.App.Shared;

/// <summary>A temperature as the weather card writes it: the number and its unit's symbol.</summary>
public static class WeatherText
{
    /// <summary>"celsius"/"C" gives "°C", "fahrenheit"/"F" gives "°F"; any other unit reads as a bare degree.</summary>
    public static string Symbol(string unit) => unit.Trim().ToLowerInvariant() switch
    {
        "c" or "celsius" or "°c" => "°C",
        "f" or "fahrenheit" or "°f" => "°F",
        _ => "°",
    };

    public static string Temperature(string temperature, string unit) => temperature + Symbol(unit);
}
