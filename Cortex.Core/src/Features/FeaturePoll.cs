namespace Cortex.Core.Features;

/// <summary>Re-runs a fetch on a timer until stopped. A failed round is dropped; the next one tries again.</summary>
internal sealed class FeaturePoll(Func<Task> fetch, TimeProvider clock, TimeSpan every)
{
    private readonly object gate = new();
    private ITimer? timer;

    public void Start()
    {
        lock (gate)
        {
            timer ??= clock.CreateTimer(_ => _ = OnceAsync(), null, every, every);
        }
    }

    public void Stop()
    {
        lock (gate)
        {
            timer?.Dispose();
            timer = null;
        }
    }

    private async Task OnceAsync()
    {
        try
        {
            await fetch().ConfigureAwait(false);
        }
        catch (Exception error) when (error is HttpRequestException or TaskCanceledException or System.Text.Json.JsonException)
        {
        }
    }
}
