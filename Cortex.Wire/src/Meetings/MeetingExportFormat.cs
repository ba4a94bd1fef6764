namespace Cortex.Wire.Meetings;

/// <summary>The forms a meeting can be exported in.</summary>
public enum MeetingExportFormat
{
    Markdown,
    Plain,
}
