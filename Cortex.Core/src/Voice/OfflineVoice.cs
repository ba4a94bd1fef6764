namespace Cortex.Core.Voice;

/// <summary>A voice installed on this PC that speaks without the internet.</summary>
/// <param name="Id">The system's id for the voice.</param>
/// <param name="Name">Its display name.</param>
/// <param name="Language">Its language tag, such as "es-MX".</param>
public sealed record OfflineVoice(string Id, string Name, string Language);
