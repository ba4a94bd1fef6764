using Cortex.Core.Audio.Devices;

namespace Cortex.Core.Audio;

/// <summary>
/// Moves whoever holds the microphone onto a newly picked one: when the saved microphone changes, every
/// tracked owner lets its device go and then takes it back, which opens the device picked now. Owners that
/// are over are forgotten. Disposing stops following the choice.
/// </summary>
public sealed class SwitchingMicOwnership : IDisposable
{
    private readonly AudioDeviceChoice choice;
    private readonly Action<string> log;
    private readonly object gate = new();
    private readonly List<IMicOwnership> owners = [];
    private readonly SemaphoreSlim line = new(1, 1);
    private bool disposed;

    public SwitchingMicOwnership(AudioDeviceChoice choice, Action<string> log)
    {
        this.choice = choice;
        this.log = log;
        choice.Changed += OnChoiceChanged;
    }

    /// <summary>Follows <paramref name="owner"/> from now until it is over.</summary>
    public void Track(IMicOwnership owner)
    {
        lock (gate)
        {
            owners.RemoveAll(known => known.Ended);
            if (!owners.Contains(owner))
                owners.Add(owner);
        }
    }

    /// <summary>Every live owner lets go of the mic, then each takes it back on the device picked now.</summary>
    private async Task SwitchAsync()
    {
        await line.WaitAsync().ConfigureAwait(false);
        try
        {
            IMicOwnership[] live;
            lock (gate)
            {
                owners.RemoveAll(known => known.Ended);
                live = [.. owners];
            }

            if (live.Length == 0)
                return;
            foreach (var owner in live)
                await owner.ReleaseMicAsync().ConfigureAwait(false);
            foreach (var owner in live)
            {
                if (!owner.Ended)
                    await owner.ReclaimMicAsync().ConfigureAwait(false);
            }

            log($"[audio] mic switched owners={live.Length}");
        }
        finally
        {
            line.Release();
        }
    }

    public void Dispose()
    {
        lock (gate)
        {
            if (disposed)
                return;
            disposed = true;
            owners.Clear();
        }

        choice.Changed -= OnChoiceChanged;
    }

    private void OnChoiceChanged(AudioFlow flow)
    {
        if (flow != AudioFlow.Capture)
            return;
        _ = Task.Run(async () =>
        {
            try
            {
                await SwitchAsync().ConfigureAwait(false);
            }
            catch (Exception e) when (e is not OutOfMemoryException)
            {
                log("[audio] mic switch failed error=" + e.GetType().Name);
            }
        });
    }
}
