namespace Cortex.Core.Features.Notetake;

/// <summary>Lowers the meeting's own sound while the assistant answers aloud, and brings it back after.</summary>
public interface IMeetingAudioDuck
{
    void Duck();

    void Restore();
}

/// <summary>A duck that leaves the meeting's sound as it is, where nothing can be lowered.</summary>
public sealed class NoMeetingAudioDuck : IMeetingAudioDuck
{
    public static NoMeetingAudioDuck Instance { get; } = new();

    private NoMeetingAudioDuck()
    {
    }

    public void Duck()
    {
    }

    public void Restore()
    {
    }
}
