using Cortex.Core.Voice;

namespace Cortex.Core.Audio;

/// <summary>
/// Shares one microphone between the roles that want it. Each role captures through its own
/// lease; the latest to start holds the mic and the one it took it from is suspended until the
/// mic comes back to it.
/// </summary>
public sealed class MicArbiter(IAudioDevice device)
{
    readonly IAudioDevice device = device;
    readonly object gate = new();
    readonly List<Held> waiting = [];
    Held? holder;
    int switches;

    /// <summary>A role lost the mic (true) or got it back (false).</summary>
    public event Action<MicRole, bool>? Suspended;

    /// <summary>The role capturing now; null while nobody is.</summary>
    public MicRole? HolderRole
    {
        get { lock (gate) return holder?.Role; }
    }

    public bool Busy => HolderRole.HasValue;

    /// <summary>How many times the mic has passed from one role to another (taken or handed back).</summary>
    public int DeviceSwitches
    {
        get { lock (gate) return switches; }
    }

    public bool CallHoldsMic => HolderRole == MicRole.Call;

    /// <summary>A handle on the mic for <paramref name="role"/>; it captures only while it holds the mic.</summary>
    public IAudioDevice Lease(MicRole role) => new Held(this, role);

    async Task TakeAsync(Held lease, CancellationToken ct)
    {
        Held? taken;
        bool start;
        lock (gate)
        {
            if (ReferenceEquals(holder, lease))
                return;
            waiting.Remove(lease);
            taken = holder;
            if (taken is not null)
                waiting.Add(taken);
            holder = lease;
            start = taken is null;
            if (taken is not null)
                switches++;
        }

        if (taken is not null)
            Suspended?.Invoke(taken.Role, true);
        if (start)
            await device.StartCaptureAsync(ct).ConfigureAwait(false);
    }

    async Task GiveBackAsync(Held lease)
    {
        Held? next;
        lock (gate)
        {
            if (!ReferenceEquals(holder, lease))
            {
                waiting.Remove(lease);
                return;
            }

            next = waiting.Count > 0 ? waiting[^1] : null;
            if (next is not null)
                waiting.RemoveAt(waiting.Count - 1);
            holder = next;
            if (next is not null)
                switches++;
        }

        if (next is not null)
            Suspended?.Invoke(next.Role, false);
        else
            await device.StopCaptureAsync().ConfigureAwait(false);
    }

    bool Holds(Held lease)
    {
        lock (gate)
            return ReferenceEquals(holder, lease);
    }

    sealed class Held : IAudioDevice
    {
        readonly MicArbiter arbiter;

        public Held(MicArbiter arbiter, MicRole role)
        {
            this.arbiter = arbiter;
            Role = role;
            arbiter.device.Captured += OnCaptured;
        }

        public MicRole Role { get; }

        public event Action<ReadOnlyMemory<byte>, double>? Captured;

        void OnCaptured(ReadOnlyMemory<byte> pcm, double level)
        {
            if (arbiter.Holds(this))
                Captured?.Invoke(pcm, level);
        }

        public Task StartCaptureAsync(CancellationToken ct) => arbiter.TakeAsync(this, ct);

        public Task StopCaptureAsync() => arbiter.GiveBackAsync(this);

        public void Play(ReadOnlyMemory<byte> pcm) => arbiter.device.Play(pcm);

        public void StopPlayback() => arbiter.device.StopPlayback();

        public bool OutputMuted
        {
            get => arbiter.device.OutputMuted;
            set => arbiter.device.OutputMuted = value;
        }

        public async ValueTask DisposeAsync()
        {
            arbiter.device.Captured -= OnCaptured;
            await arbiter.GiveBackAsync(this).ConfigureAwait(false);
        }
    }
}
