namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// A fetch of the bundle's bytes: how the host answered, the body (null unless served), the whole
/// file's size, the HTTP status, and the host's reason when it refused.
/// </summary>
public sealed record SpeechServerFetch(SpeechServerFetchAnswer Answer, Stream? Body, long Total, int Status, string? Reason);
