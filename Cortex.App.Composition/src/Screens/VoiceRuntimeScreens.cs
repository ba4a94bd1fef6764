namespace Cortex.App.Screens;

using Cortex.App.Pages.Personalize;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;

/// <summary>Screen fixtures for the voice runtime sheet: <see cref="Show"/> stands a
/// <see cref="VoiceRuntimeStore"/> up over a scratch folder, a scripted machine, in-memory settings and a
/// clock that moves only when told, so "voice-runtime/set-up", "…/running" and "…/speech-server-first"
/// capture their states without touching the user's own install. The last store shown is kept in
/// <see cref="Shown"/>.</summary>
public static class VoiceRuntimeScreens
{
    public const string Kind = "voice-runtime";
    const string States = "yours, set-up, not-running, starting, running, speech-server-first";

    public static VoiceRuntimeStore? Shown { get; private set; }

    /// <summary>Opens the runtime sheet in <paramref name="state"/>, or names the states one runs in.</summary>
    public static string? Show(string state, PersonalizeHubViewModel personalize)
    {
        // Keep these names in step with States above; any other name returns that list as text,
        // and nothing is built or shown.
        if (state is not ("yours" or "set-up" or "not-running" or "starting" or "running" or "speech-server-first"))
        {
            // A non-null return means the error text; null means the sheet was shown.
            return $"unknown voice runtime state '{state}' ({States})";
        }

        string scratch = ScreensScratch.Fresh(Kind);
        string folder = Path.Combine(scratch, "voice-runtime-windows");

        // "set-up" is the empty-folder floor: an install and a model file are what count as there.
        if (state != "set-up")
        {
            // Every state but "set-up" gets the install and model files written, so only "set-up"
            // starts from an empty folder.
            Runtime(folder);
        }

        // The machine takes the state so that "starting" can hang its start and "yours" can answer
        // with nothing started.
        Machine machine = new(state, folder);
        Clock clock = new();
        InMemoryUserSettings settings = new();
        if (state == "running")
        {
            // Only "running" starts with this source set; every other state leaves the setting
            // unset.
            settings.Set("offline.voice_runtime.source", "cortex");
        }

        // The folder delegate answers null only for "set-up", and the last delegate answers false
        // only for "speech-server-first".
        VoiceRuntimeStore runtime = new(
            machine, settings, () => new("ws://127.0.0.1:8320/v1/agent/converse"),
            _ => Task.FromResult(machine.Answers ? new LocalAgentCheckResult(LocalAgentVerdict.Confirmed, "") : new(LocalAgentVerdict.NoService, "")),
            () => state == "set-up" ? null : folder, () => true, _ => Task.FromResult(state != "speech-server-first"),
            time: clock);
        // Seeds the store with the same verdict the probe delegate gives now; for "yours" that is
        // Confirmed although nothing was started.
        runtime.Heard(machine.Answers ? new LocalAgentCheckResult(LocalAgentVerdict.Confirmed, "") : new(LocalAgentVerdict.NoService, ""));

        switch (state)
        {
            case "starting" or "speech-server-first":
                // The task is discarded; in "starting" the scripted start never completes, so the
                // store is shown mid-start.
                _ = runtime.EnsureRunningAsync(VoiceRuntimeTrigger.Servers);
                break;
            case "running":

                // Once the ensure has finished, the clock moves on two minutes.
                _ = Then(runtime.EnsureRunningAsync(VoiceRuntimeTrigger.EntryVisit), () => clock.Pass(TimeSpan.FromMinutes(2)));
                break;
        }

        // The store is published only once it and its seeded verdict are in place.
        Shown = runtime;
        // The hub may be absent, so a null hub skips the reset.
        personalize?.Forget("offline");
        return null;
    }

    /// <summary>Closes the sheet; a later <see cref="Show"/> reads the settings afresh.</summary>
    public static void Hide(PersonalizeHubViewModel personalize)
    {
        if (Shown is null)
        {
            return;
        }

        Shown = null;
        personalize?.Forget("offline");
    }

    /// <summary>
    /// after runs only if run completes without fault; a fault rethrows here, after is skipped, and
    /// the discarded task holds the exception.
    /// </summary>
    static async Task Then(Task run, Action after)
    {
        // after may run on whichever thread finished run.
        await run.ConfigureAwait(false);
        after();
    }

    static void Runtime(string folder)
    {
        Write(Path.Combine(folder, "localvoice.cmd"), "@echo off");
        Write(Path.Combine(folder, "localvoice", "__main__.py"), "");
        Write(Path.Combine(folder, "runtime", "venv", "Scripts", "python.exe"), "");
        Write(Path.Combine(folder, "runtime", "config.json"), "{}");
        Write(Path.Combine(folder, "runtime", "models", "llm", "qwen3-4b.gguf"), "");
    }

    static void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
    }

    /// <summary>Time that stands still, then moves only when a fixture says so through
    /// <see cref="Pass"/>.</summary>
    sealed class Clock : TimeProvider
    {
        TimeSpan passed;
        public void Pass(TimeSpan time) => passed += time;
        /// <summary>
        /// This is real time plus whatever Pass has added, so after Pass(2 minutes) every read is
        /// two minutes ahead of the system clock.
        /// </summary>
        public override DateTimeOffset GetUtcNow() => TimeProvider.System.GetUtcNow() + passed;
    }

    /// <summary>Scripted runtime: "starting" never comes back; every other start and stop reports
    /// success and moves the servers the probe asks.</summary>
    sealed class Machine(string state, string folder) : IVoiceRuntimeMachine
    {
        bool serving;

        /// <summary>
        /// "yours" answers even while nothing is serving, so the probe confirms before any start.
        /// </summary>
        public bool Answers => serving || state == "yours";

        public Task<int> RunAsync(string runtime, IReadOnlyList<string> arguments, Action<string> line, CancellationToken ct)
        {
            // A completion source that is never set: this start never returns, and nothing here
            // observes ct, so cancelling does not end it.
            if (arguments[0] == "start" && state == "starting")
            {
                return new TaskCompletionSource<int>().Task;
            }

            if (arguments[0] == "start")
            {
                // The pid file is written before serving flips; RunsFrom ignores the pids, so
                // their values are never checked here.
                Write(VoiceRuntimeFolder.PidFile(folder), "{ \"llm\": 4100, \"speech\": 4200 }");
                serving = true;
            }

            if (arguments[0] == "stop")
            {
                serving = false;
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// While serving, any pid and any runtime path count as running.
        /// </summary>
        public bool RunsFrom(int pid, string runtime) => serving;
    }
}
