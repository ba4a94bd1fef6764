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

        var machine = new SpeechServerDownloadScreens.Machine();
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
}
