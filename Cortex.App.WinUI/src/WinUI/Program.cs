using System.Diagnostics;
using Cortex.App.Composition;
using Cortex.App.WinUI.Bench;
using Cortex.App.WinUI.SelfCheck;
using Cortex.Windows.Offline.WindowsMl;
using Cortex.Windows.Shell;
using Cortex.Windows.Slides;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Win32;
using Velopack;

namespace Cortex.App.WinUI;

public static class Program
{
    public const string SmokeFlag = "--smoke";

    /// The single-instance lock, held for the life of the process.
    public static SingleInstance? Instance { get; private set; }

    /// When set, the process starts itself again after the app has exited.
    public static bool RestartOnExit { get; set; }

    [STAThread]
    public static int Main(string[] args)
    {
        // The worker side of in-process Windows ML generation, spawned by OrtGenAiRuntime.
        if (args is ["--winml-host"]) return OrtGenAiRuntime.RunHost();
        if (args is ["--slides-mcp"]) return SlidesMcpServer.Run();
        // Screens capture takes precedence over bench mode. Either one skips the installer hooks,
        // self-check, smoke run and single-instance lock, and goes straight to the UI.
        var screensCapture = Cortex.Core.Screens.ScreensOptions.From(args, Environment.GetEnvironmentVariable) is not null;
        var benchMode = !screensCapture && BenchMode.Claims(args);
        if (!screensCapture && !benchMode && !MockAudioMode.Claim(args)) return 3;
        if (!screensCapture && !benchMode)
        {
            // Velopack hooks: install and update write the checks shortcut, uninstall removes it.
            VelopackApp.Build()
                .OnAfterInstallFastCallback(_ => ChecksShortcut.Write())
                .OnAfterUpdateFastCallback(_ => ChecksShortcut.Write())
                .OnBeforeUninstallFastCallback(_ => ChecksShortcut.Delete())
                .Run();

            if (Array.IndexOf(args, "--self-check") >= 0)
                return SelfCheckRun.Run(NativeConsole.AttachToParent());
            var smokeIndex = Array.IndexOf(args, SmokeFlag);
            if (smokeIndex >= 0)
            {
                // The test host: a headless turn against the saved server.
                NativeConsole.AttachToParent();
                // The argument after --smoke is the prompt, whatever it is; a trailing --smoke
                // uses the default question.
                var smokePrompt = smokeIndex + 1 < args.Length ? args[smokeIndex + 1] : "What time is it?";
                var serverSettings = new Cortex.Core.Config.ServerSettingsStore(
                    new Cortex.Windows.Storage.SettingsKeyValueStore(new Cortex.Windows.Storage.JsonSettingsStore()));
                var smokeConfig = Cortex.Core.Config.AppConfig.LoadWithSaved(serverSettings.AsConfigValues(), out var badSaved);
                if (badSaved is not null) Console.Out.WriteLine($"[smoke] saved server ignored: {badSaved.Message}");
                Console.Out.WriteLine($"[smoke] server={Cortex.Core.Config.ServerPresets.Title(Cortex.Core.Config.ServerPresets.Match(smokeConfig))}");
                return SmokeRun.RunAsync(smokePrompt, smokeConfig, Console.Out).GetAwaiter().GetResult();
            }

            // One running instance. A second launch forwards its arguments to the running
            // instance instead of opening another window.
            SingleInstance? instance = default;
            // A second launch exits with 0 whether or not forwarding succeeded.
            if (!SingleInstance.TryAcquire(ref instance))
            {
                if (!SingleInstance.Forward(args))
                {
                    // The first instance exists but did not answer in time: this click's command
                    // is dropped, and the log is where a future "nothing happened" is found.
                    Cortex.App.Composition.AppLog.Write($"[activation] the running Cortex did not answer within {SingleInstance.ForwardTimeout.TotalSeconds:0} s; dropped: {string.Join(' ', args)}");
                }
                return 0;
            }
            // Set before Listen so the lock can be found while forwarded launches are being
            // received.
            Instance = instance;

            // Registers the app's protocol handler with this executable.
            if (Environment.ProcessPath is { } forProtocol) ProtocolRegistration.Register(forProtocol);

            instance.Listen();

            // Not awaited, so startup does not wait for the shortcut check.
            _ = Task.Run(ChecksShortcut.EnsureForInstalledApp);
        }

        WinRT.ComWrappersSupport.InitializeComWrappers();
        // Blocks until the app exits.
        Application.Start(p =>
        {
            // Makes awaits in App resume on the UI thread.
            SynchronizationContext.SetSynchronizationContext(
                new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
            _ = new App();
        });

        // Released before the restart so the new process gets the lock instead of forwarding to
        // this exiting one.
        Instance?.Dispose();
        if (RestartOnExit && Environment.ProcessPath is { } path)
        {
            try { Process.Start(new ProcessStartInfo(path) { UseShellExecute = false }); }
            catch (Exception ex) { Cortex.App.Composition.AppLog.Write($"[restart] could not start {path}: {ex.Message}"); }
        }
        // Zero unless code elsewhere set Environment.ExitCode.
        return Environment.ExitCode;
    }
}
