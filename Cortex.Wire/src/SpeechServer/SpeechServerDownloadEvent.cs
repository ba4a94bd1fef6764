using System.Text.Json.Serialization;

namespace Cortex.Wire.SpeechServer;

/// <summary>A step of the speech server download, reported to the cloud by name.</summary>
[JsonConverter(typeof(JsonStringEnumConverter<SpeechServerDownloadEvent>))]
public enum SpeechServerDownloadEvent
{
	[JsonStringEnumMemberName("started")] Started,
	[JsonStringEnumMemberName("completed")] Completed,
	[JsonStringEnumMemberName("failed")] Failed,
}
