/*
 * Checks the start-up switches Program reads from the command line and the environment: the
 * screens run, the bench, mock audio, the self-check and the call-key toggle. Each test gets its
 * own temp folder, which is deleted on dispose.
 */
using Cortex.App.WinUI.Bench;
using Cortex.App.WinUI.SelfCheck;
using Cortex.Core.Audio.Devices;
using Cortex.Core.CallKey;
using Cortex.Core.Screens;
using Cortex.Stubs.Assistant;
using NAudio.Wave;

namespace Cortex.Tests.StartModes;

/// <summary>The rules Program reads before the app starts: screens, bench, mock audio, the self-check.</summary>
public sealed class StartModesTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test has its own folder.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("cortex-modes-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    sealed class Devices(params string[] names) : IAudioEndpointCatalog
    {
        /// <summary>
        /// Every device's id and name are the same string.
        /// </summary>
        public AudioEndpoints List(AudioFlow flow) =>
            new([.. names.Select(name => new AudioEndpoint(name, name))], null);
    }

    [Fact]
    public void Screens_are_asked_for_by_their_flag_and_take_the_ci_account_from_the_environment()
    {
        var manifest = Path.Combine(folder, "manifest.json");
        // Without the screens flag there are no options at all.
        Assert.Null(ScreensOptions.From(["--bench"], _ => "x"));

        // The lookup answers only the email variable, and an email alone does not make
        // HasCredentials true.
        var options = ScreensOptions.From(["--screens", manifest],
            name => name == ScreensOptions.EmailVariable ? "ci@example.com" : null)!;

        Assert.Equal(manifest, options.ManifestPath);
        // Platform folders sit beside the manifest and are named by platform.
        Assert.Equal(Path.Combine(folder, "windows"), options.PlatformDirectory("windows"));
        Assert.False(options.HasCredentials);
    }

    [Fact]
    public void The_bench_claims_only_its_own_run()
    {
        Assert.False(BenchMode.Claims(["--self-check"]));
        try
        {
            Assert.True(BenchMode.Claims(["--bench"]));
            Assert.True(BenchMode.IsOn);
            Assert.NotNull(BenchMode.Microphone);
        }
        finally
        {
            // The bench is process-wide: the rest of the run is not a bench run.
            BenchMode.Reset();
        }
    }

    [Fact]
    public void Mock_audio_refuses_a_file_it_cannot_play_and_stands_in_for_the_microphone_with_one_it_can()
    {
        // With no flag there is nothing to refuse, so the claim succeeds.
        Assert.True(MockAudioMode.Claim([]));
        Assert.False(MockAudioMode.Claim(["--mock-audio", Path.Combine(folder, "missing.wav")]));
        Assert.False(MockAudioMode.Claim(["--mock-audio"]));

        var wav = Path.Combine(folder, "hello.wav");
        // One second of 48 kHz 16-bit stereo is 48,000 frames of 4 bytes, or 192,000 bytes.
        using (var writer = new WaveFileWriter(wav, new WaveFormat(48_000, 16, 2)))
            writer.Write(new byte[48_000 * 4], 0, 48_000 * 4);

        Assert.True(MockAudioMode.Claim(["--mock-audio", wav]));
        Assert.NotNull(MockAudioMode.Microphone);
        // Read gives back about a sixth of the bytes written, 32,000, with a hundred bytes of
        // slack either side.
        Assert.InRange(MockAudioMode.Read(wav)!.Length, 31_900, 32_100);
    }

    [Fact]
    public async Task The_self_check_passes_when_it_can_hear_speak_and_reach_the_service_and_fails_on_a_silent_service()
    {
        await using var server = new AssistantServer();
        var passed = new StringWriter();
        Assert.Equal(0, await SelfCheckRun.RunAsync(new Devices("Mic"), server.Base, null, passed));
        // A passing run exits with 0 and writes three non-empty lines.
        Assert.Equal(3, passed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);

        // Nothing listens on a free loopback port, so the reach check fails and the run exits with
        // 1.
        var nowhere = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        var failed = new StringWriter();
        Assert.Equal(1, await SelfCheckRun.RunAsync(new Devices("Mic"), nowhere, null, failed));
        Assert.Contains("FAIL  reach", failed.ToString());
    }

    [Fact]
    public void A_toggle_key_starts_when_nothing_is_live_and_ends_what_is()
    {
        var live = false;
        // Tap reads the first delegate: when nothing is live it calls the second, otherwise the
        // third.
        var toggle = new CallKeyToggle(() => live, () => live = true, () => live = false);
        Assert.Equal(CallKeyTap.Started, toggle.Tap());
        Assert.Equal(CallKeyTap.Ended, toggle.Tap());
        Assert.False(live);
    }
}
