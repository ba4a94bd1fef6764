using Cortex.Core.Audio.Devices;
using Cortex.Core.Notifications;

namespace Cortex.Windows.Audio;

/// <summary>
/// Tells the person when the microphone or sound output Cortex was using goes away (unplugged,
/// switched off), and which one it uses now. Once per loss.
/// </summary>
public sealed class AudioDeviceLoss : IDisposable
{
    private readonly WindowsAudioEndpoints endpoints;
    private readonly AudioDeviceChoice choice;
    private readonly INotificationPresenter presenter;
    private readonly Func<DesktopNotification, bool> allows;
    private readonly Action<string> log;
    private readonly Action<Action> post;
    private readonly object gate = new();
    private readonly Dictionary<AudioFlow, AudioEndpoint?> inUse = [];
    private bool disposed;

    /// <param name="allows">Whether a notification may show now.</param>
    /// <param name="post">Runs the showing on the UI thread.</param>
    public AudioDeviceLoss(WindowsAudioEndpoints endpoints, AudioDeviceChoice choice, INotificationPresenter presenter,
        Func<DesktopNotification, bool> allows, Action<string> log, Action<Action> post)
    {
        this.endpoints = endpoints;
        this.choice = choice;
        this.presenter = presenter;
        this.allows = allows;
        this.log = log;
        this.post = post;
        foreach (var flow in new[] { AudioFlow.Capture, AudioFlow.Render })
        {
            inUse[flow] = InUse(flow, endpoints.List(flow));
        }
        endpoints.Changed += OnChanged;
        choice.Changed += OnChanged;
    }

    /// <summary>The notice for a device lost, naming the one used now when there is one.</summary>
    public static DesktopNotification Notice(AudioFlow flow, AudioEndpoint lost, AudioEndpoint? now)
    {
        var what = flow == AudioFlow.Capture ? "microphone" : "sound output";
        return new DesktopNotification(NotificationKind.Desktop,
            $"{lost.Name} disconnected",
            now is null ? $"Cortex has no {what} now." : $"Cortex uses {now.Name} as its {what} now.",
            null);
    }

    public void Dispose()
    {
        lock (gate)
        {
            disposed = true;
        }
        endpoints.Changed -= OnChanged;
        choice.Changed -= OnChanged;
    }

    private void OnChanged(AudioFlow? _) =>
        // Off the device notification's own thread, which must not be held.
        Task.Run(Check);

    private void OnChanged(AudioFlow _) => Task.Run(Check);

    private void Check()
    {
        try
        {
            foreach (var flow in new[] { AudioFlow.Capture, AudioFlow.Render })
            {
                var listed = endpoints.List(flow);
                var now = InUse(flow, listed);
                AudioEndpoint? lost;
                lock (gate)
                {
                    if (disposed)
                    {
                        return;
                    }
                    var before = inUse[flow];
                    lost = before is not null && listed.Find(before.Id) is null ? before : null;
                    inUse[flow] = now;
                }
                if (lost is not null)
                {
                    log($"[audio] {(flow == AudioFlow.Capture ? "microphone" : "output")} lost now={(now is null ? "none" : "other")}");
                    var notice = Notice(flow, lost, now);
                    post(() =>
                    {
                        if (allows(notice))
                        {
                            presenter.Show(notice);
                        }
                    });
                }
            }
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log("[audio] device check failed error=" + error.GetType().Name);
        }
    }

    /// <summary>The device the flow is on: the saved one while listed, else the default.</summary>
    private AudioEndpoint? InUse(AudioFlow flow, AudioEndpoints listed) =>
        listed.Find(choice.InUse(flow, listed)) ?? listed.Default;
}
