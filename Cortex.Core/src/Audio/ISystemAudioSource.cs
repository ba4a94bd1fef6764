namespace Cortex.Core.Audio;

/// <summary>What the PC itself plays (the other side of a meeting), heard as a capture source.</summary>
public interface ISystemAudioSource : IAudioCaptureSource
{
}
