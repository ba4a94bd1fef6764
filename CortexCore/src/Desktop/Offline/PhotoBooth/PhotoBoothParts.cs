using Cortex.Core.Voice;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// What the booth's line is built from: how to make a voice socket, and the local speech
/// endpoint it opens on.
/// </summary>
public sealed record PhotoBoothParts(Func<IVoiceSocket> Sockets, Uri Endpoint)
{
    /// <summary>Where the line writes its log.</summary>
    public Action<string>? Log { get; init; }

    /// <summary>Whether the log carries the words heard, not only how many characters.</summary>
    public bool LogsWords { get; init; }
}
