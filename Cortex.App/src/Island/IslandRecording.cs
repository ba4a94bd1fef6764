namespace Cortex.App.Island;

/// A live meeting, already resolved to the display it rides (island.rs: RecordingIslandState).
public sealed partial record IslandRecording(
    DateTimeOffset StartedAt,
    bool MicOff,
    bool ActiveSpeaker,
    bool Finishing,
    bool Reconnecting);
