namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The ways this PC can listen and speak with nothing but its own files: the on-device recognizer,
/// and a speech server on this computer.
/// </summary>
/// <param name="DeviceHears">The microphone and the on-device speech model are there.</param>
/// <param name="ServerHears">The speech server on this computer can listen.</param>
/// <param name="ServerSpeaks">The speech server on this computer can speak.</param>
/// <param name="ServerAnswers">Whether the speech server answered at all; null when the probe got no verdict.</param>
public sealed record LocalSpeechPaths(bool DeviceHears, bool ServerHears, bool ServerSpeaks, bool? ServerAnswers = null)
{
    /// <summary>Whether anything on this PC can listen.</summary>
    public bool Hears => DeviceHears || ServerHears;
}
