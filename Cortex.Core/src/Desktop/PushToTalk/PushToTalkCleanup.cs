using System.Text.Json.Nodes;

namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>
/// Tidies a dictation's words on the local model the cleanup row chose before they land. The words
/// land as heard when cleanup is off or killed, when no engine is ready, when the model is not
/// loaded while the meeting model holds the memory, or when the model fails or takes too long.
/// </summary>
public sealed class PushToTalkCleanup(
    Func<PushToTalkCleanupChoice> choice,
    Func<PushToTalkCleanupChoice, IPushToTalkCleanupEngine?> engineFor,
    Func<bool> killed,
    Action<string>? log = null,
    Func<bool>? serverBusy = null)
{
    /// <summary>How long the words wait for the model before they land as heard.</summary>
    public static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

    private readonly Action<string> log = log ?? (_ => { });
    private readonly Func<bool> serverBusy = serverBusy ?? (() => false);

    /// <summary>A press started: the chosen engine loads its model now, so the words don't wait for it.</summary>
    public void PressStarted()
    {
        if (Engine() is { } engine && !serverBusy())
        {
            engine.Warm();
        }
    }

    /// <summary>The words to land for <paramref name="heard"/>: tidied by the chosen model, or as heard.</summary>
    public async Task<string> FinalizeAsync(string heard, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(heard) || Engine() is not { } engine)
        {
            return heard;
        }
        if (serverBusy() && !engine.IsWarm)
        {
            log($"[ptt] cleanup skipped engine={engine.Name} why=server_busy");
            return heard;
        }
        using var wait = CancellationTokenSource.CreateLinkedTokenSource(ct);
        wait.CancelAfter(Wait);
        var started = Environment.TickCount64;
        try
        {
            var tidied = (await engine.CompleteAsync(Request(heard), wait.Token).ConfigureAwait(false)).Trim();
            log($"[ptt] cleanup engine={engine.Name} model={engine.ModelId ?? "-"} ms={Environment.TickCount64 - started}"
                + $" heard_chars={heard.Length} tidied_chars={tidied.Length}");
            return tidied.Length == 0 ? heard : tidied;
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            log($"[ptt] cleanup timed out engine={engine.Name} ms={Environment.TickCount64 - started}");
            return heard;
        }
        catch (Exception error) when (error is not OperationCanceledException and not OutOfMemoryException)
        {
            log($"[ptt] cleanup failed engine={engine.Name} error={error.GetType().Name}");
            return heard;
        }
    }

    /// <summary>The engine the row's choice names when cleanup is on and it can run; null otherwise.</summary>
    private IPushToTalkCleanupEngine? Engine()
    {
        if (killed())
        {
            return null;
        }
        var chosen = choice();
        if (chosen.Device == PushToTalkCleanupDevice.Off)
        {
            return null;
        }
        var engine = engineFor(chosen);
        return engine is { IsReady: true } ? engine : null;
    }

    /// <summary>The chat request: cleanup's instructions, then the words heard.</summary>
    private static JsonObject Request(string heard) => new()
    {
        ["messages"] = new JsonArray(
            new JsonObject { ["role"] = "system", ["content"] = PushToTalkCleanupPrompt.Instructions },
            new JsonObject { ["role"] = "user", ["content"] = heard }),
        ["temperature"] = 0,
        // The tidied words are never much longer than the heard ones.
        ["max_tokens"] = Math.Max(32, heard.Length),
        ["stream"] = false,
    };
}
