using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Voice;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// What the booth's line is built from: how to make a voice socket, and the local speech
/// endpoint it opens on; for the booth's own conversation also its model, its voice and the
/// stage it plays on, with the hooks an event's call reports through.
/// </summary>
public sealed record PhotoBoothParts(Func<IVoiceSocket> Sockets, Uri Endpoint)
{
    /// <summary>The booth's conversation: its model, line, voice and stage.</summary>
    public PhotoBoothParts(PhotoBoothModelWatch engine, Func<IVoiceSocket> sockets, Uri endpoint, PhotoBoothAura aura,
        Func<LocalVoiceConfig> voiceConfig, string voice, IPhotoBoothStage stage)
        : this(sockets, endpoint)
    {
        Engine = engine;
        Aura = aura;
        VoiceConfig = voiceConfig;
        Voice = voice;
        Stage = stage;
    }

    /// <summary>The booth's model, watched so a dead server is restarted.</summary>
    public PhotoBoothModelWatch? Engine { get; init; }

    /// <summary>The booth's voice on the local voice server.</summary>
    public PhotoBoothAura? Aura { get; init; }

    /// <summary>Where the voice server is, read when a line is spoken.</summary>
    public Func<LocalVoiceConfig>? VoiceConfig { get; init; }

    /// <summary>The Aura voice the booth speaks in.</summary>
    public string? Voice { get; init; }

    /// <summary>The booth's window, which says when the microphone should be heard.</summary>
    public IPhotoBoothStage? Stage { get; init; }

    /// <summary>Where the line writes its log.</summary>
    public Action<string>? Log { get; init; }

    /// <summary>Whether the log carries the words heard, not only how many characters.</summary>
    public bool LogsWords { get; init; }

    /// <summary>The set lines already rendered in the booth's voice.</summary>
    public PhotoBoothVoiceCache? VoiceCache { get; init; }

    /// <summary>The model's preload, if one runs (null when none was started).</summary>
    public Func<Task?>? ModelWarm { get; init; }

    /// <summary>Raised when the visitor came closer to the camera.</summary>
    public Action? LookedCloser { get; init; }

    /// <summary>Free memory in MB; null when it can't be read.</summary>
    public Func<long?>? AvailableMemoryMb { get; init; }

    /// <summary>The local speech server's processes and their memory.</summary>
    public Func<IReadOnlyList<PhotoBoothImpeller>>? SpeechServer { get; init; }

    /// <summary>The booth's model server's private memory in MB; null when none runs.</summary>
    public Func<long?>? ModelServerMb { get; init; }

    /// <summary>The judge: true when a photo is flagged, false when fine, null without a verdict.</summary>
    public Func<byte[], CancellationToken, Task<bool?>>? Judge { get; init; }

    /// <summary>The face gate, when the booth waits for a close face.</summary>
    public PhotoBoothFaceGate? FaceGate { get; init; }

    /// <summary>Whether a photo may be kept now.</summary>
    public Func<bool>? PhotosAllowed { get; init; }

    /// <summary>Speech was heard in the room.</summary>
    public Action? Overheard { get; init; }

    /// <summary>A reply turn played: its first audio in ms (null when none came) and the playback underruns.</summary>
    public Action<long?, int>? Turned { get; init; }

    /// <summary>The voice could not be made; why.</summary>
    public Action<string>? VoiceFailed { get; init; }

    /// <summary>A judge verdict came (null when none in time) and how long it took in ms.</summary>
    public Action<bool?, long>? Judged { get; init; }

    /// <summary>Whether the call watches for an idle visitor and ends by itself.</summary>
    public bool WatchesIdle { get; init; } = true;

    /// <summary>Whether a photo the visitor declines is deleted.</summary>
    public bool DeletesDeclined { get; init; }

    /// <summary>Whether the call follows the event's script.</summary>
    public bool Scripted { get; init; }

    /// <summary>Whether a photo needs the judge's verdict before it is kept.</summary>
    public bool JudgeRequired { get; init; }
}
