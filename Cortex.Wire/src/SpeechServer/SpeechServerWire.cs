/*
 * Declares the contract for fetching a speech server bundle and reporting download events. A
 * static class holds the limits, route strings, platform list and refusal reasons, and records
 * describe the offered bundle, a refusal, and the event request that is posted back.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cortex.Wire.SpeechServer;

public static class SpeechServerWire
{
	public const string WinX64 = "win-x64";
	public const int UrlTtlS = 900;
	public const int VersionMax = 64;
	public const int DeviceMax = 128;
	public const int ReasonMax = 200;
	/// <summary>
	/// 68719476736 is 2^36, which is 64 GiB.
	/// </summary>
	public const long BytesMax = 68719476736;
	/// <summary>
	/// 604800000 milliseconds is 604800 seconds, which is 7 days.
	/// </summary>
	public const int EventMsMax = 604800000;

	/// <summary>
	/// The ordinal comparer makes key lookups case-sensitive. Each value pairs an HTTP method with
	/// its path in one string.
	/// </summary>
	public static readonly IReadOnlyDictionary<string, string> Routes = new Dictionary<string, string>(StringComparer.Ordinal)
	{
		["bundle"] = "GET /speech-server/bundle",
		["events"] = "POST /speech-server/bundle/events",
	};
	public static readonly IReadOnlyList<string> Platforms = [WinX64];
	public static readonly IReadOnlyList<string> Refusals = ["invalid", "not_enabled", "no_bundle", "not_issued", "unavailable"];
}

public sealed record SpeechServerBundle
{
	[JsonPropertyName("version")]
	public required string Version { get; init; }

	[JsonPropertyName("sha256")]
	public required string Sha256 { get; init; }

	[JsonPropertyName("size")]
	public required long Size { get; init; }

	[JsonPropertyName("url")]
	public required string Url { get; init; }

	[JsonPropertyName("expiresAt")]
	public required string ExpiresAt { get; init; }
}

public sealed record SpeechServerRefusal
{
	/// <summary>
	/// A refusal whose reason key is missing reads as "unavailable", which is one of the strings in
	/// SpeechServerWire.Refusals.
	/// </summary>
	[JsonPropertyName("reason")]
	public string Reason { get; init; } = "unavailable";
}

public sealed record SpeechServerDownloadEventRequest
{
	[JsonPropertyName("version")]
	public required string Version { get; init; }

	[JsonPropertyName("event")]
	public required SpeechServerDownloadEvent Event { get; init; }

	/// <summary>
	/// Bytes and Ms are nullable, so an event can leave its size or duration unset.
	/// </summary>
	[JsonPropertyName("bytes")]
	public long? Bytes { get; init; }

	[JsonPropertyName("ms")]
	public long? Ms { get; init; }

	[JsonPropertyName("cpu")]
	public string Cpu { get; init; }

	[JsonPropertyName("npu")]
	public string Npu { get; init; }

	[JsonPropertyName("reason")]
	public string Reason { get; init; }
}
