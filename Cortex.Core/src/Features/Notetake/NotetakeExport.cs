using Cortex.Wire.Meetings;

namespace Cortex.Core.Features.Notetake;

/// <summary>A note written out on this PC as a file, without asking the server.</summary>
public static class NotetakeExport
{
    /// <summary>
    /// The note as a file in the format, named after its title (or its id), with its start
    /// time in the zone (the machine's when none is given) under the title.
    /// </summary>
    public static MeetingExportFile Local(NotetakeSessionDetail detail, string id, MeetingExportFormat format, TimeZoneInfo? zone = null)
    {
        var meeting = detail.ToMeetingDetail("Untitled meeting");
        IReadOnlyList<string> facts = WireTimestamp.Parse(detail.StartedAt) is { } started
            ? [TimeZoneInfo.ConvertTime(started, zone ?? TimeZoneInfo.Local).ToString("ddd, MMM d, yyyy h:mm tt", System.Globalization.CultureInfo.InvariantCulture)]
            : [];
        var content = MeetingExport.Render(meeting, format, new MeetingExportLabels { You = "You" }, facts);
        var name = string.IsNullOrWhiteSpace(detail.Title) ? id : detail.Title.Trim();
        foreach (var bad in Path.GetInvalidFileNameChars())
            name = name.Replace(bad, '-');
        return new MeetingExportFile(name + (format == MeetingExportFormat.Markdown ? ".md" : ".txt"), content);
    }
}
