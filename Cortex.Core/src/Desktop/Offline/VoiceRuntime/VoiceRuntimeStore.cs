using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;

namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>
/// The voice runtime on this PC: which one is used (the assistant's own or yours), its folder,
/// whether it answers, and its starts and stops with why they happened and how they ended.
/// </summary>
public sealed class VoiceRuntimeStore
{
    private const string SourceKey = "offline.voice_runtime.source";
    private const string FolderKey = "offline.voice_runtime.folder";

    private readonly IVoiceRuntimeMachine machine;
    private readonly IUserSettings settings;
    private readonly Func<Uri> address;
    private readonly Func<CancellationToken, Task<LocalAgentCheckResult>> check;
    private readonly Func<string?> find;
    private readonly Func<bool> wanted;
    private readonly Func<CancellationToken, Task<bool>> speechServerFirst;
    private readonly Action<string> log;
    private readonly TimeProvider clock;
    private readonly object gate = new();

    /// <param name="machine">Runs the runtime's launcher.</param>
    /// <param name="settings">Where the chosen source and a picked folder are kept.</param>
    /// <param name="address">The address the runtime answers at.</param>
    /// <param name="check">Asks whether the voice agent answers at that address.</param>
    /// <param name="find">Finds the runtime's folder when none was picked.</param>
    /// <param name="wanted">Whether talk runs on this PC, so automatic starts are wanted.</param>
    /// <param name="speechServerFirst">Waits for the speech server; false means it never answered.</param>
    public VoiceRuntimeStore(
        IVoiceRuntimeMachine machine,
        IUserSettings settings,
        Func<Uri> address,
        Func<CancellationToken, Task<LocalAgentCheckResult>> check,
        Func<string?> find,
        Func<bool> wanted,
        Func<CancellationToken, Task<bool>> speechServerFirst,
        Action<string>? log = null,
        TimeProvider? time = null)
    {
        this.machine = machine;
        this.settings = settings;
        this.address = address;
        this.check = check;
        this.find = find;
        this.wanted = wanted;
        this.speechServerFirst = speechServerFirst;
        this.log = log ?? (_ => { });
        clock = time ?? TimeProvider.System;
    }

    public event Action? Changed;

    /// <summary>Host and port the runtime answers at, such as 127.0.0.1:8320.</summary>
    public string Address => address().Authority;

    public DateTimeOffset Now => clock.GetUtcNow();

    /// <summary>The picked folder, else the one found; null when there is neither.</summary>
    public string? Folder => settings.Get(FolderKey) ?? find();

    public VoiceRuntimeProblem Problem => VoiceRuntimeFolder.Check(Folder);

    /// <summary>Whether there is a runtime here to show at all.</summary>
    public bool IsAtHand => Folder is not null || Source == LocalServerSource.Yours;

    /// <summary>Whether the assistant's own runtime was chosen, by a start or by the settings.</summary>
    public bool Chosen => settings.Get(SourceKey) == "cortex";

    /// <summary>
    /// The saved choice wins. Without one, something answering that the assistant did not start
    /// is yours; otherwise it is the assistant's. Null until anything is known.
    /// </summary>
    public LocalServerSource? Source => settings.Get(SourceKey) switch
    {
        "cortex" => LocalServerSource.Cortex,
        "yours" => LocalServerSource.Yours,
        _ when CortexRunning => LocalServerSource.Cortex,
        _ when LastCheck is null => null,
        _ => Answers == true ? LocalServerSource.Yours : LocalServerSource.Cortex,
    };

    /// <summary>Whether the processes the runtime listed are running from its folder.</summary>
    public bool CortexRunning => Folder is { } folder
        && VoiceRuntimeFolder.Pids(folder).Any(pid => machine.RunsFrom(pid, VoiceRuntimeFolder.Launcher(folder)));

    public LocalAgentCheckResult? LastCheck { get; private set; }

    /// <summary>Whether anything answers at the address; null before the first check.</summary>
    public bool? Answers => LastCheck is { } last ? AnswersAt(last) : null;

    public bool IsBusy { get; private set; }
    public DateTimeOffset BusySince { get; private set; }
    public VoiceRuntimeProgress? Progress { get; private set; }
    public VoiceRuntimeFailure Failure { get; private set; }

    /// <summary>The last line the runtime wrote while starting or stopping.</summary>
    public string? LastSaid { get; private set; }

    public VoiceRuntimeStart? LastStart { get; private set; }
    public DateTimeOffset? StoppedByYouAt { get; private set; }

    /// <summary>
    /// What a call that found no runtime offers: nothing the assistant can do about yours; a start
    /// under way; setting up a folder with a problem; calling again once it answers; else a start.
    /// </summary>
    public VoiceRuntimeCallOffer CallOffer =>
        Source == LocalServerSource.Yours ? VoiceRuntimeCallOffer.Unreachable
        : IsBusy ? VoiceRuntimeCallOffer.Starting
        : Problem != VoiceRuntimeProblem.None ? VoiceRuntimeCallOffer.SetUp
        : Answers == true ? VoiceRuntimeCallOffer.CallAgain
        : VoiceRuntimeCallOffer.Start;

    /// <summary>Takes a check made elsewhere, such as by a call.</summary>
    public void Heard(LocalAgentCheckResult result)
    {
        LastCheck = result;
        Changed?.Invoke();
    }

    /// <summary>Asks again whether the runtime answers.</summary>
    public async Task RefreshAsync()
    {
        LastCheck = await check(CancellationToken.None).ConfigureAwait(false);
        Changed?.Invoke();
    }

    /// <summary>Keeps a folder you picked; null goes back to the one found.</summary>
    public void Pick(string? folder) => settings.Set(FolderKey, folder);

    /// <summary>Uses the runtime that already answers instead of starting the assistant's own.</summary>
    public void UseYours()
    {
        settings.Set(SourceKey, "yours");
        Changed?.Invoke();
    }

    /// <summary>
    /// Starts the assistant's own runtime unless it runs already, something else answers, or its
    /// folder has a problem. Automatic starts also need talk on this PC wanted and no stop by you.
    /// </summary>
    public async Task EnsureRunningAsync(VoiceRuntimeTrigger why)
    {
        bool asked = why is VoiceRuntimeTrigger.Manual or VoiceRuntimeTrigger.Restart or VoiceRuntimeTrigger.CallScreen;
        if (!asked && (!wanted() || StoppedByYouAt is not null)) return;
        if (Source == LocalServerSource.Yours) return;
        var folder = Folder;
        if (VoiceRuntimeFolder.Check(folder) is not VoiceRuntimeProblem.None and var problem)
        {
            log($"[voice-runtime] start reason={why} outcome=skipped because={problem}");
            Changed?.Invoke();
            return;
        }
        if (CortexRunning) return;

        lock (gate)
        {
            if (IsBusy) return;
            IsBusy = true;
        }
        BusySince = Now;
        Failure = VoiceRuntimeFailure.None;
        if (asked) StoppedByYouAt = null;
        try
        {
            Progress = new(VoiceRuntimeStep.Waiting);
            Changed?.Invoke();
            LastCheck = await check(CancellationToken.None).ConfigureAwait(false);
            if (AnswersAt(LastCheck))
            {
                Progress = new(VoiceRuntimeStep.Elsewhere);
                log($"[voice-runtime] start reason={why} outcome=skipped because=elsewhere");
                return;
            }

            // Nothing else answers, so the assistant's own runtime is the one chosen from here on.
            settings.Set(SourceKey, "cortex");
            if (!await speechServerFirst(CancellationToken.None).ConfigureAwait(false))
            {
                Finish(why, VoiceRuntimeFailure.SpeechServerDown);
                return;
            }

            Progress = new(VoiceRuntimeStep.Starting);
            Changed?.Invoke();
            int code = await machine.RunAsync(VoiceRuntimeFolder.Launcher(folder!), ["start"], Said, CancellationToken.None)
                .ConfigureAwait(false);
            if (code != 0)
            {
                Finish(why, VoiceRuntimeFailure.Exited);
                return;
            }

            LastCheck = await check(CancellationToken.None).ConfigureAwait(false);
            if (!AnswersAt(LastCheck))
            {
                Finish(why, VoiceRuntimeFailure.NotAnswering);
                return;
            }

            Progress = new(VoiceRuntimeStep.Started);
            LastStart = new(why, Now);
            log($"[voice-runtime] start reason={why} outcome=started");
        }
        finally
        {
            IsBusy = false;
            Changed?.Invoke();
        }
    }

    /// <summary>Stops the assistant's own runtime and starts it again.</summary>
    public async Task RestartAsync()
    {
        await StopCoreAsync(byYou: false).ConfigureAwait(false);
        await EnsureRunningAsync(VoiceRuntimeTrigger.Restart).ConfigureAwait(false);
    }

    /// <summary>Stops it because you asked; automatic starts then leave it stopped.</summary>
    public Task StopAsync() => StopCoreAsync(byYou: true);

    /// <summary>Stops the assistant's own runtime if it runs; true when it did.</summary>
    public async Task<bool> ReleaseAsync()
    {
        if (!CortexRunning) return false;
        return await StopCoreAsync(byYou: false).ConfigureAwait(false);
    }

    private async Task<bool> StopCoreAsync(bool byYou)
    {
        if (Folder is not { } folder) return false;
        lock (gate)
        {
            if (IsBusy) return false;
            IsBusy = true;
        }
        BusySince = Now;
        try
        {
            Progress = new(VoiceRuntimeStep.Stopping);
            Changed?.Invoke();
            await machine.RunAsync(VoiceRuntimeFolder.Launcher(folder), ["stop"], Said, CancellationToken.None)
                .ConfigureAwait(false);
            if (byYou) StoppedByYouAt = Now;
            Progress = null;
            LastCheck = await check(CancellationToken.None).ConfigureAwait(false);
            log($"[voice-runtime] stop by={(byYou ? "you" : "assistant")}");
            return true;
        }
        finally
        {
            IsBusy = false;
            Changed?.Invoke();
        }
    }

    private void Finish(VoiceRuntimeTrigger why, VoiceRuntimeFailure failure)
    {
        Failure = failure;
        Progress = new(VoiceRuntimeStep.Finished);
        log($"[voice-runtime] start reason={why} outcome=failed because={failure}");
    }

    private void Said(string line)
    {
        if (string.IsNullOrWhiteSpace(line)) return;
        LastSaid = line.Trim();
    }

    private static bool AnswersAt(LocalAgentCheckResult result) => result.Verdict is not (LocalAgentVerdict.NoListener
        or LocalAgentVerdict.NoService
        or LocalAgentVerdict.Unreachable);
}
