namespace Cortex.Wire.Meetings;

/// <summary>An exported meeting: the file name it is offered under and its text.</summary>
public sealed record MeetingExportFile(string FileName, string Content);
