namespace Cortex.Core.Features;

/// <summary>This PC's time zone as an IANA id ("Europe/Berlin"), which the service reads; UTC when it has none.</summary>
public static class LocalTimeZone
{
    public static string IanaId() => IanaId(TimeZoneInfo.Local);

    public static string IanaId(TimeZoneInfo zone)
    {
        if (zone.HasIanaId)
            return zone.Id;
        return TimeZoneInfo.TryConvertWindowsIdToIanaId(zone.Id, out var iana) ? iana : "UTC";
    }
}
