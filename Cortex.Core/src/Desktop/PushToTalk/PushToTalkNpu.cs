namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>Whether Dictation's cleanup may run on the NPU: its switch on, enough memory, and a host that
/// reached the NPU when asked once.</summary>
public sealed class PushToTalkNpu(
    Func<string, CancellationToken, Task<bool>> probe,
    Func<bool> on,
    Func<double> ramGb,
    Action<string> log)
{
    /// <summary>The memory a PC needs to hold the cleanup model beside everything else.</summary>
    public const double MinRamGb = 16;

    /// <summary>The host operation that asks for the NPU.</summary>
    public const string ProbeOp = "probe_npu";

    private readonly object gate = new();
    private Task<bool>? asked;

    /// <summary>The host's answer once it has given one; null before then, and while the switch is off.</summary>
    public bool? Answer
    {
        get
        {
            if (!on()) return null;
            lock (gate)
            {
                return asked is { IsCompletedSuccessfully: true } done ? done.Result : null;
            }
        }
    }

    /// <summary>Whether the NPU can carry cleanup; the host is asked once and its answer kept, a failed or
    /// cancelled ask is asked again next time.</summary>
    public Task<bool> UsableAsync(CancellationToken ct)
    {
        if (!on())
        {
            return Task.FromResult(false);
        }
        double ram = ramGb();
        if (ram < MinRamGb)
        {
            log($"[ptt] npu refused ram_gb={ram:0.#}");
            return Task.FromResult(false);
        }
        lock (gate)
        {
            if (asked is null || asked.IsFaulted || asked.IsCanceled)
            {
                asked = Ask(ct);
            }
            return asked;
        }
    }

    private async Task<bool> Ask(CancellationToken ct)
    {
        bool answers = await probe(ProbeOp, ct).ConfigureAwait(false);
        log("[ptt] npu probe answers=" + (answers ? 1 : 0));
        return answers;
    }
}
