using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Settings;

/// <summary>
/// Answers whether this machine can listen with nothing but its own files,
/// without holding the page that asks for long.
///
/// After <see cref="DefaultTimeout"/> a probe that has not answered yet is
/// shown as an answer meaning nothing was heard; a later answer still
/// replaces it.
///
/// Every run is numbered, and only the latest run may accept an answer or
/// clear the busy flag. A probe that comes back after a retry already
/// answered therefore cannot blank a fresh check that is still running, nor
/// declare it finished.
/// </summary>
public sealed class OfflineSpeechCheck
{
    /// <summary>How long the check may be allowed to hold the page.</summary>
    public static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// One shared value means "nothing found". It is used on a timeout, on a null answer and after
    /// a failed probe.
    /// </summary>
    private static readonly LocalSpeechPaths NothingHeard =
        new(false, false, false, null);

    private Func<Task<LocalSpeechPaths>> probe;
    private Action changed;
    private readonly TimeSpan timeout;
    private int runs;

    /// <param name="probe">
    /// Finds what this machine has. May be slow; a run that outlasts the
    /// timeout is shown as nothing heard until it answers.
    /// </param>
    /// <param name="changed">Raised when the answer changes.</param>
    /// <param name="timeout">How long a check may keep the page pending; defaults to five seconds.</param>
    public OfflineSpeechCheck(
        Func<Task<LocalSpeechPaths>> probe,
        Action changed,
        TimeSpan? timeout = null)
    {
        this.probe = probe;
        this.changed = changed;
        this.timeout = timeout ?? DefaultTimeout;
    }

    /// <summary>What the probe found; unset until a run answers or times out.</summary>
    public LocalSpeechPaths? Paths { get; private set; }

    /// <summary>Whether the probe has not answered yet. Buttons read this.</summary>
    public bool IsRunning { get; private set; }

    /// <summary>Answers the page's first ask; a run already in flight is not restarted.</summary>
    public Task RunAsync()
    {
        // A pending run is left alone, while AgainAsync always starts a new run that takes over
        // from it.
        return IsRunning ? Task.CompletedTask : CheckAsync();
    }

    /// <summary>Asks again, even after an earlier answer.</summary>
    public Task AgainAsync()
    {
        return CheckAsync();
    }

    private async Task CheckAsync()
    {
        // Each call takes a new number, which makes every earlier run stale. A stale run still
        // awaits its probe but can no longer write Paths, clear IsRunning or raise changed.
        int mine = ++runs;
        IsRunning = true;
        try
        {
            var check = probe();
            // The delay is never cancelled, and the probe keeps running past the timeout.
            if (await Task.WhenAny(check, Task.Delay(timeout)) != check)
            {
                // Give up on this run only if no newer one has spoken; that
                // run owns the controls now and will answer for itself.
                if (mine == runs)
                {
                    Paths = NothingHeard;
                    changed();
                }
            }

            // After a timeout the run keeps waiting for the real answer, which then replaces the
            // nothing-heard placeholder. IsRunning stays true until the probe itself returns or
            // throws.
            var answer = await check;
            if (mine == runs)
            {
                Paths = answer ?? NothingHeard;
            }
        }
        finally
        {
            if (mine == runs)
            {
                // If the probe threw before any answer, Paths is still unset here. This leaves it
                // with a definite nothing-heard answer; an earlier answer is kept.
                Paths ??= NothingHeard;
                IsRunning = false;
                changed();
            }
        }
    }
}
