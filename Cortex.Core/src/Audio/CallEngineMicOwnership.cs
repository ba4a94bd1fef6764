using Cortex.Core.Voice;

namespace Cortex.Core.Audio;

/// <summary>A call's hold on the microphone, as the mic switching sees it.</summary>
public sealed class CallEngineMicOwnership(CallEngine engine) : IMicOwnership
{
    public bool Ended => engine.State.Phase == CallPhase.Ended;

    public Task ReleaseMicAsync() => engine.ReleaseMicAsync();

    public Task ReclaimMicAsync() => engine.ReclaimMicAsync();
}
