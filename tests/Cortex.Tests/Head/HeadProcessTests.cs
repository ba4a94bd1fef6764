/*
 * Starts the built Cortex.dll under dotnet with each headless flag and checks its exit code and
 * output. Start builds the process info with all three streams redirected and a fresh temporary
 * data root. RunAsync adds the assistant server's addresses through environment variables before
 * reading the output to the end. HeadDll finds the head's build output from where these tests run,
 * so the head must already be built in the same configuration and framework. Every wait is
 * bounded, so a hung process fails its test instead of stalling the run.
 */
using System.Diagnostics;
using Cortex.Core.Config;
using Cortex.Stubs.Assistant;
using Cortex.Windows.Offline.WindowsMl;
using Cortex.Windows.Shell;

namespace Cortex.Tests.Head;

/// <summary>The built head (Cortex.dll) run as a process, the way the README starts its headless branches.</summary>
public sealed class HeadProcessTests
{
    [Fact]
    public async Task The_smoke_turn_answers_through_the_assistant_and_exits_0()
    {
        await using var server = new AssistantServer();

        var (code, output) = await RunAsync(server, "--smoke", "What time is it?");

        Assert.Equal(0, code);
        Assert.Contains("You said: What time is it?", output);
        Assert.Contains("[smoke] the agent finished its reply", output);
    }

    [Fact]
    public async Task The_self_check_prints_each_check_and_fails_without_a_microphone()
    {
        await using var server = new AssistantServer();

        var (code, output) = await RunAsync(server, "--self-check");

        // Without a microphone the hear check fails and the run exits 1, while the other checks
        // still print; reach passes against the server's base address.
        Assert.Equal(1, code);
        Assert.Contains("FAIL  hear: no microphone is there", output);
        Assert.Contains($"ok    reach: {server.Base} answers", output);
    }

    [Fact]
    public async Task The_slides_server_answers_an_mcp_initialize_on_stdin()
    {
        var start = Start("--slides-mcp");
        using var process = Process.Start(start)!;
        await process.StandardInput.WriteLineAsync(
            """{"jsonrpc":"2.0","id":1,"method":"initialize","params":{"protocolVersion":"2025-06-18","capabilities":{},"clientInfo":{"name":"test","version":"1"}}}""");
        await process.StandardInput.FlushAsync();
        var reply = await process.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(60));
        // Closing input ends the MCP session, and the process is then expected to exit 0 on its
        // own.
        process.StandardInput.Close();
        await process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Contains("\"id\":1", reply);
        Assert.Contains("serverInfo", reply);
        Assert.Equal(0, process.ExitCode);
    }

    [Fact]
    public async Task The_windows_ml_host_answers_every_line_even_without_a_model_and_exits_0_when_its_input_ends()
    {
        using var process = Process.Start(Start("--winml-host"))!;
        // Three lines: a complete op with an empty request, a line that is not JSON, and an
        // unknown op; each must still get exactly one answer line.
        await process.StandardInput.WriteAsync("{\"op\":\"complete\",\"request\":{}}\nnot json\n{\"op\":\"dance\"}\n");
        process.StandardInput.Close();
        var answers = (await process.StandardOutput.ReadToEndAsync().WaitAsync(TimeSpan.FromSeconds(60)))
            .Split('\n', StringSplitOptions.RemoveEmptyEntries);
        await process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(0, process.ExitCode);
        Assert.Equal(3, answers.Length);
        // Each answer makes WindowsMlWire.Read throw InvalidOperationException, so none of the
        // three comes back as a result.
        Assert.All(answers, answer => Assert.Throws<InvalidOperationException>(() => WindowsMlWire.Read(answer)));
    }

    [Fact]
    public async Task Uninstalling_removes_the_checks_shortcut_through_the_installers_hook()
    {
        // Off Windows the Start menu has no folder, so the shortcut's path is under the working directory; on
        // Windows it is the person's own Start menu, which a test leaves alone.
        if (OperatingSystem.IsWindows()) return;
        var start = Start("--veloapp-uninstall", "1.0.0");
        // The working directory is the run's own temporary data root, so the shortcut is created
        // and removed there.
        start.WorkingDirectory = start.Environment["CORTEX_DATA_ROOT"];
        var shortcut = Path.Combine(start.WorkingDirectory!, ChecksShortcut.Path);
        Directory.CreateDirectory(Path.GetDirectoryName(shortcut)!);
        File.WriteAllText(shortcut, "");

        using var process = Process.Start(start)!;
        await process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(60));

        Assert.Equal(0, process.ExitCode);
        Assert.False(File.Exists(shortcut));
    }

    private static async Task<(int Code, string Output)> RunAsync(AssistantServer server, params string[] args)
    {
        var start = Start(args);
        start.Environment[AppConfig.ApiBaseUrlKey] = server.Base.ToString();
        start.Environment[AppConfig.VoiceAgentWsUrlKey] = server.Agent.ToString();
        start.Environment[AppConfig.CognitoUrlKey] = server.Cognito.ToString();
        using var process = Process.Start(start)!;
        // Closing input at once means a head that reads stdin sees its end instead of waiting.
        process.StandardInput.Close();
        // Both streams are read before waiting for exit, so neither pipe can fill up and block the
        // process.
        var output = process.StandardOutput.ReadToEndAsync();
        var errors = process.StandardError.ReadToEndAsync();
        await process.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(120));
        // Error output is appended after standard output, so the asserts search both.
        return (process.ExitCode, await output + await errors);
    }

    private static ProcessStartInfo Start(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.ArgumentList.Add(HeadDll());
        foreach (var arg in args) start.ArgumentList.Add(arg);
        // Each run keeps its settings and logs in a folder of its own.
        start.Environment["CORTEX_DATA_ROOT"] = Directory.CreateTempSubdirectory("cortex-head-").FullName;
        return start;
    }

    /// <summary>The head built beside these tests, in the same configuration.</summary>
    internal static string HeadDll()
    {
        // The trailing separator is trimmed so that Name is the last folder, the framework one,
        // and its parent is the configuration folder, as in bin/Release/<framework>.
        var here = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var framework = here.Name;
        var configuration = here.Parent!.Name;
        var root = here;
        while (!File.Exists(Path.Combine(root.FullName, "Cortex.sln"))) root = root.Parent!;
        // The head's output folder mirrors the tests' configuration and framework folders, under
        // the WinUI project.
        return Path.Combine(root.FullName, "Cortex.App.WinUI", "bin", configuration, framework, "Cortex.dll");
    }
}
