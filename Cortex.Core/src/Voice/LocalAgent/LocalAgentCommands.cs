using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Rung0;
using Cortex.Wire;

namespace Cortex.Core.Voice.LocalAgent;

/// <summary>
/// The offline commands inside a call on the on-device agent: what the person says is checked
/// against the commands, and a command is run on this PC through the desktop's fast path instead
/// of being answered by the agent.
/// </summary>
public sealed class LocalAgentCommands(
    OfflineCommands commands,
    Func<FastIntent, Func<bool>, CancellationToken, Task<FastPathResult>> step,
    DesktopPlatform platform,
    Action<string> log,
    Func<bool> mayRun,
    Action<string> ran,
    Func<string, bool>? knows,
    Func<bool>? stopped)
{
    /// <summary>Whether <paramref name="heard"/> says a command this PC runs now.</summary>
    public bool Handles(string heard) => mayRun() && commands.Match(heard, knows) is not null;

    /// <summary>Runs the command <paramref name="heard"/> says; the sentence to say back, or null when it says none.</summary>
    public async Task<string?> HearAsync(string heard, CancellationToken ct)
    {
        if (!mayRun() || commands.Match(heard, knows) is not { } command) return null;
        var result = await step(command.Intent, stopped ?? (() => ct.IsCancellationRequested), ct).ConfigureAwait(false);
        if (result is FastPathResult.Miss miss)
        {
            log($"[local-agent] command={command.Id} platform={platform} outcome=miss reason={miss.Reason}");
            return "I couldn't do that here.";
        }
        log($"[local-agent] command={command.Id} platform={platform} outcome=done");
        ran(command.Id);
        return "Done.";
    }
}
