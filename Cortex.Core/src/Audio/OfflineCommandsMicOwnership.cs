using Cortex.Core.Desktop.Offline;

namespace Cortex.Core.Audio;

/// <summary>An offline commands session's hold on the microphone, as the mic switching sees it.</summary>
public sealed class OfflineCommandsMicOwnership(OfflineCommandSession session) : IMicOwnership
{
    public bool Ended => session.HasEnded;

    public Task ReleaseMicAsync() => session.ReleaseMicAsync();

    public Task ReclaimMicAsync() => session.ReclaimMicAsync();
}
