namespace Cortex.Core.Audio.Devices;

/// <summary>The platform's view of its sound devices.</summary>
public interface IAudioEndpointCatalog
{
    /// <summary>The endpoints present now for one flow.</summary>
    AudioEndpoints List(AudioFlow flow);
}
