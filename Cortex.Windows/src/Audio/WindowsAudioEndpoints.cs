using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace Cortex.Windows.Audio;

/// <summary>
/// Windows' sound devices through the MMDevice API: the active endpoints of each flow and the
/// default one, with <see cref="Changed"/> raised (on Windows' notification thread) whenever a
/// device comes, goes or becomes the default. Off Windows there is no MMDevice API, and no endpoints.
/// </summary>
public sealed class WindowsAudioEndpoints : IAudioEndpointCatalog, IDisposable
{
    private readonly MMDeviceEnumerator? devices = OperatingSystem.IsWindows() ? new() : null;
    private readonly Notifications notifications;

    public WindowsAudioEndpoints()
    {
        notifications = new Notifications(this);
        devices?.RegisterEndpointNotificationCallback(notifications);
    }

    /// <summary>The endpoints or a default changed; the flow, when Windows said which.</summary>
    public event Action<AudioFlow?>? Changed;

    public AudioEndpoints List(AudioFlow flow)
    {
        var dataFlow = WasapiRoles.DataFlowOf(flow);
        var listed = new List<AudioEndpoint>();
        if (devices is null)
            return From(listed, null);
        foreach (var device in devices.EnumerateAudioEndPoints(dataFlow, DeviceState.Active))
        {
            using (device)
                listed.Add(new AudioEndpoint(device.ID, device.FriendlyName));
        }
        string? defaultId = null;
        if (devices.HasDefaultAudioEndpoint(dataFlow, Role.Multimedia))
        {
            using var device = devices.GetDefaultAudioEndpoint(dataFlow, Role.Multimedia);
            defaultId = device.ID;
        }
        return From(listed, defaultId);
    }

    /// <summary>The listing for a flow: the default only when it is among the listed endpoints.</summary>
    public static AudioEndpoints From(IReadOnlyList<AudioEndpoint> listed, string? defaultId)
        => new(listed, listed.FirstOrDefault(endpoint => endpoint.Id == defaultId));

    public void Dispose()
    {
        devices?.UnregisterEndpointNotificationCallback(notifications);
        devices?.Dispose();
    }

    private sealed class Notifications(WindowsAudioEndpoints owner) : IMMNotificationClient
    {
        public void OnDeviceStateChanged(string deviceId, DeviceState newState) => owner.Changed?.Invoke(null);

        public void OnDeviceAdded(string pwstrDeviceId) => owner.Changed?.Invoke(null);

        public void OnDeviceRemoved(string deviceId) => owner.Changed?.Invoke(null);

        public void OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
        {
            if (role == Role.Multimedia)
                owner.Changed?.Invoke(flow == DataFlow.Render ? AudioFlow.Render : AudioFlow.Capture);
        }

        public void OnPropertyValueChanged(string pwstrDeviceId, PropertyKey key)
        {
        }
    }
}
