using System.Globalization;
using System.Text;

namespace Cortex.Wire.Meetings;

/// <summary>Writes a meeting out as Markdown or plain text, and the clock and names it uses.</summary>
public static class MeetingExport
{
    /// <summary>A point in the recording as <c>hh:mm:ss</c>; negative times read as zero.</summary>
    public static string Clock(int ms)
    {
        var seconds = Math.Max(0, ms / 1000);
        return string.Create(CultureInfo.InvariantCulture, $"{seconds / 3600:00}:{seconds / 60 % 60:00}:{seconds % 60:00}");
    }

    /// <summary>
    /// What a speaker is called: the name given to them, else the label for you on the
    /// microphone's own channel, else the speaker label and a number counted from one.
    /// </summary>
    public static string SpeakerName(MeetingDetail detail, int speaker, MeetingExportLabels labels) =>
        detail.SpeakerNames.TryGetValue(speaker, out var name) && name.Trim().Length > 0 ? name.Trim()
        : detail.SplitsChannels && speaker == 0 ? labels.You
        : $"{labels.Speaker} {(detail.SplitsChannels ? speaker : speaker + 1)}";

    /// <summary>The meeting in the format: the title, the summary, the action items, then the transcript.</summary>
    public static string Render(MeetingDetail detail, MeetingExportFormat format, MeetingExportLabels labels, IReadOnlyList<string>? facts = null)
    {
        var markdown = format == MeetingExportFormat.Markdown;
        var text = new StringBuilder();
        text.Append(markdown ? "# " : "").Append(detail.Title).Append('\n');
        if (facts is { Count: > 0 })
            text.Append(string.Join(" · ", facts)).Append('\n');
        Section(text, markdown, "Summary", detail.Summary.Length > 0 ? [detail.Summary] : [], bullets: false);
        Section(text, markdown, "Action items", detail.ActionItems, bullets: true);
        Section(text, markdown, "Transcript", detail.Lines.Select(line =>
        {
            var at = line.StartMs is int ms ? $"[{Clock(ms)}] " : "";
            var who = SpeakerName(detail, line.Speaker, labels);
            return markdown ? $"{at}**{who}:** {line.Text}" : $"{at}{who}: {line.Text}";
        }).ToList(), bullets: false);
        return text.ToString().TrimEnd() + "\n";
    }

    private static void Section(StringBuilder text, bool markdown, string heading, IReadOnlyList<string> lines, bool bullets)
    {
        if (lines.Count == 0) return;
        text.Append('\n').Append(markdown ? "## " + heading : heading).Append('\n');
        foreach (var line in lines)
            text.Append(bullets ? (markdown ? "- " : "• ") : "").Append(line).Append('\n');
    }
}
