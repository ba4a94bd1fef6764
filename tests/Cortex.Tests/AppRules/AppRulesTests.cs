/*
 * Tests rules the app's entry points depend on: how a typed run is logged and routed, and when
 * typed text maps straight to a desktop step. They also check which server preset a saved address
 * matches, the command bar's dictation status, a synchronization context that reports exceptions
 * from posted work, and when a call's task card is hidden. Tests that build the full service graph
 * give it a settings file in a fresh temporary folder, so runs don't share settings.
 */
using Cortex.App.Call;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.App.TaskSheet;
using Cortex.Core.Audio;
using Cortex.Core.Config;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Plan;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Sessions.Dictation;
using Cortex.Tests.CallSession;
using Cortex.Wire.Desktop;

namespace Cortex.Tests.AppRules;

/// <summary>The rules that App and Program call.</summary>
public class AppRulesTests
{
    [Fact]
    public async Task A_typed_run_is_logged_with_its_surface_and_goes_to_the_route()
    {
        await using var services = ProgramServices.Build(new Cortex.Windows.Storage.JsonSettingsStore(
            Path.Combine(Path.GetTempPath(), "cortex-" + Guid.NewGuid().ToString("N"), "settings.json")));
        // The run log records, in order, the surface and the typed text, the start, and the
        // failure with its reason.
        var outcome = await services.Runner.RunAsync("hello", false, null, RunSurface.CommandBar, default, null, false);
        Assert.Equal((null, false), outcome);
        // A goal that names no step is handed off, which the fast path leaves to the desktop agent.
        Assert.Equal(["run from CommandBar (typed): hello", "running", "finished (failed): Not done: needs_agent"], services.RunLog.Lines);
    }

    [Fact]
    public async Task Typed_text_names_a_step_directly_only_for_a_windows_desktop()
    {
        // Off Windows the Start menu has no folder, so the catalogue the services read at start lists "Programs"
        // under the working directory.
        var shortcut = Path.Combine("Programs", "Calculator.lnk");
        // The shortcut is created before the services start so the catalogue lists Calculator. It
        // is deleted once the catalogue is logged, and the intent still resolves afterwards.
        Directory.CreateDirectory("Programs");
        File.WriteAllText(shortcut, "");
        var log = new System.Collections.Concurrent.ConcurrentQueue<string>();
        await using var services = ProgramServices.Build(new Cortex.Windows.Storage.JsonSettingsStore(
            Path.Combine(Path.GetTempPath(), "cortex-" + Guid.NewGuid().ToString("N"), "settings.json")), log.Enqueue, new RefusingNetwork());
        await services.StartAsync();
        // Waits for the catalogue's log line, since the intents below depend on it.
        await Wait.Until(() => log.Any(line => line.StartsWith("[offline] app catalogue:")), "the app catalogue");
        File.Delete(shortcut);

        Assert.Equal("calculator", Assert.IsType<OpenApp>(OfflineCommands.Shared.DirectIntent("open Calculator", "windows")).App);
        // Matching ignores case and trailing punctuation on Windows, while the same words on
        // another platform give no direct step.
        Assert.IsType<CopyText>(OfflineCommands.Shared.DirectIntent("Copy that.", "windows"));
        Assert.Null(OfflineCommands.Shared.DirectIntent("copy that", "macos"));
        Assert.Null(OfflineCommands.Shared.DirectIntent("book a flight", "windows"));
        // "open" names a step only for an app the Start menu lists; any other is a hand-off.
        Assert.Null(OfflineCommands.Shared.DirectIntent("open the Bluetooth settings and turn it on", "windows"));
    }

    [Fact]
    public void The_stand_in_address_is_the_local_preset_and_any_other_is_custom()
    {
        // AppConfig.LocalBase matches the local preset; any other base address falls to custom.
        var local = AppConfig.LoadWithSaved(new Dictionary<string, string?> { [AppConfig.ApiBaseUrlKey] = AppConfig.LocalBase }, out _);
        var other = AppConfig.LoadWithSaved(new Dictionary<string, string?> { [AppConfig.ApiBaseUrlKey] = "https://api.example.com/" }, out _);
        Assert.Equal("local", ServerPresets.Title(ServerPresets.Match(local)));
        Assert.Equal("custom", ServerPresets.Title(ServerPresets.Match(other)));
    }

    [Fact]
    public void The_command_bar_says_where_its_dictation_is()
    {
        Assert.Equal("", CommandBarText.Status(DictationState.Initial, true));
        Assert.Equal(CommandBarText.Listening, CommandBarText.Status(new DictationState { Phase = DictationPhase.Listening }, true));
        var failed = new DictationState { Phase = DictationPhase.Failed, ErrorMessage = "No microphone" };
        // The second argument decides whether a failure shows its own message or the fixed Failed
        // text.
        Assert.Equal("No microphone", CommandBarText.Status(failed, true));
        Assert.Equal(CommandBarText.Failed, CommandBarText.Status(failed, false));
    }

    [Fact]
    public void Posted_work_that_throws_is_reported_and_goes_on_down()
    {
        var reported = new List<Exception>();
        var context = new ReportingSynchronizationContext(new InlineContext(), reported.Add);
        // The exception is both reported and rethrown to the poster, as the same instance in both
        // places.
        var thrown = Assert.Throws<InvalidOperationException>(() => context.Post(_ => throw new InvalidOperationException(), null));
        Assert.Same(thrown, Assert.Single(reported));
        // A later post still runs and reports nothing, so one failure doesn't stop the context.
        context.Post(_ => { }, null);
        Assert.Single(reported);
    }

    [Fact]
    public async Task A_call_out_of_sight_or_with_its_window_gone_shows_no_task_card()
    {
        await using var rig = new CallRig();
        // The second argument says whether the call is in sight; the third runs a read, here
        // inline.
        var unseen = new CallTaskCard(rig.Call, () => false, read => Task.FromResult(read()), null);
        Assert.False(await unseen.ShowsAsync("task-1", DesktopTaskPhase.AwaitingDecision));
        var lines = new List<string>();
        // A read that comes back canceled means the window is gone: no card is shown, and one line
        // is logged.
        var gone = new CallTaskCard(rig.Call, () => true, _ => Task.FromCanceled<bool>(new CancellationToken(true)), lines.Add);
        Assert.False(await gone.ShowsAsync("task-1", DesktopTaskPhase.AwaitingDecision));
        Assert.Single(lines);
    }
}
