using Cortex.Core.Desktop;

namespace Cortex.Core.Audio.Devices;

/// <summary>
/// The sound device the person picked for each flow, kept in the key-value store. No saved id
/// means following the platform's default.
/// </summary>
public sealed class AudioDeviceChoice(IKeyValueStore store)
{
    /// <summary>The saved choice for a flow changed.</summary>
    public event Action<AudioFlow>? Changed;

    /// <summary>The id saved for the flow, or null for the platform's default.</summary>
    public string? Saved(AudioFlow flow) => store.GetString(Key(flow)) is { Length: > 0 } id ? id : null;

    /// <summary>Saves the id for the flow; null goes back to the platform's default.</summary>
    public void Save(AudioFlow flow, string? id)
    {
        if (id is null)
        {
            store.Remove(Key(flow));
        }
        else
        {
            store.SetString(Key(flow), id);
        }
        Changed?.Invoke(flow);
    }

    /// <summary>
    /// The id audio of this flow is on: the saved one while the platform still lists it,
    /// otherwise null, which is the platform's default.
    /// </summary>
    public string? InUse(AudioFlow flow, AudioEndpoints endpoints)
        => Saved(flow) is { } id && endpoints.Find(id) is not null ? id : null;

    private static string Key(AudioFlow flow)
        => flow == AudioFlow.Render ? "audio_device_render" : "audio_device_capture";
}
