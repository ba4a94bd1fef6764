namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>Which way a press is heard: the speech server on this PC while Work offline is on or
/// the press must stay local, else the voice service.</summary>
public sealed class PushToTalkRoute(IPushToTalkSpeech cloud, Func<bool> workOffline)
{
    /// <summary>The way for the next press, given this PC's own way.</summary>
    public IPushToTalkSpeech Pick(IPushToTalkSpeech local, bool localOnly) =>
        localOnly || workOffline() ? local : cloud;
}
