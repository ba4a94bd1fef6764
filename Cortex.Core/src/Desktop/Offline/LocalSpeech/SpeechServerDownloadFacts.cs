namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// What the download rule weighs: whether a download runs, whether you're signed in, the PC's
/// hardware, where the server there is came from, whether speech is listened for at the
/// assistant's server, whose server is in use, and whether you chose yours.
/// </summary>
public sealed record SpeechServerDownloadFacts(
    bool Running,
    bool SignedIn,
    SpeechServerHardware Hardware,
    string? ServerFrom,
    bool Cortexs,
    LocalServerSource? Source,
    bool ChoseYours);
