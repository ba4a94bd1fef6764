using Cortex.App.Pages.Personalize;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Features.Privacy;

namespace Cortex.App.Screens;

/// <summary>The speech server row's screens: each state stands the real
/// <see cref="SpeechServerStore"/> up over a scratch folder and a machine that runs nothing, so
/// "not-installed", "stopped" and "running" are captured without the user's own server. The last
/// store shown is kept in <see cref="Shown"/>.</summary>
public static class SpeechServerScreens
{
    public const string Kind = "speech-server";

    const string States = "not-installed, stopped, running";

    public static SpeechServerStore? Shown { get; private set; }

    /// <summary>Stands the store up in <paramref name="state"/>; null when shown, else the states there are.</summary>
    public static string? Show(string state, PersonalizeHubViewModel? personalize)
    {
        if (state is not ("not-installed" or "stopped" or "running"))
        {
            return $"unknown speech server state '{state}' ({States})";
        }

        var folder = Path.Combine(ScreensScratch.Fresh(Kind), "olympus");
        if (state != "not-installed")
        {
            // An installed server with its license and one model.
            Write(Path.Combine(folder, "MANIFEST.json"), """{ "version": "20261101-7c1d2e3f", "licensed": true, "separate_models": true, "ryzen_ai": "1.8.0" }""");
            Write(Path.Combine(folder, "olympus-local.cmd"));
            Write(Path.Combine(folder, "license", "license.dg"));
            Write(Path.Combine(folder, "models", "flux-stt-general-en.dg"));
        }

        var machine = new Machine();
        var setup = new SpeechServerSetup(folder, machine, null, (_, _) => Task.FromResult(machine.Serving));
        var server = new SpeechServerStore(setup, new InMemoryUserSettings(), null, null, () => setup.Address);
        server.SurveyNow();
        if (state == "running")
        {
            _ = server.EnsureRunningAsync();
        }

        Shown = server;
        personalize?.Forget("offline");
        return null;
    }

    /// <summary>Takes the store down; nothing happens when none is shown.</summary>
    public static void Hide(PersonalizeHubViewModel? personalize)
    {
        if (Shown is null) return;
        Shown = null;
        personalize?.Forget("offline");
    }

    static void Write(string path, string text = "")
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
    }

    /// <summary>A machine that runs nothing: it only remembers whether the server was started or stopped.</summary>
    sealed class Machine : ISpeechServerMachine
    {
        public bool Serving { get; private set; }

        public Task<int> RunAsync(string script, string command, Action<string> line, CancellationToken ct)
        {
            if (command == "status") return Task.FromResult(Serving ? 0 : 1);
            if (command == "start") Serving = true;
            if (command == "stop") Serving = false;
            return Task.FromResult(0);
        }

        public void Link(string link, string target) { }
        public bool IsLink(string path) => false;
        public void Unlink(string path) { }
        public void Unblock(string file) { }

        public SpeechServerMachineFacts Survey(string ryzenAiVersion) =>
            new("AMD Ryzen AI 9 465 w/ Radeon 880M",
                [new NpuDevice(@"PCI\VEN_1022&DEV_17F0&REV_10\0", "AMD", "NPU Compute Accelerator Device", true, "32.0.203.329")],
                true);

        public bool RunsFrom(string home) => Serving;
    }
}
