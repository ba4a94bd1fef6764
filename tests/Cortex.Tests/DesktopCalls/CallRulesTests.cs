using Cortex.Core.Desktop.BrowserAgent;
using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.Safety;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.CallHistory.Recovery;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.Mcp.Coding.Jobs;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice.ClientTools;
using Cortex.Wire;

namespace Cortex.Tests.DesktopCalls;

public class CallRulesTests
{
    static readonly ClientToolCapabilities Everything = new(
        SignedIn: true, Expressivity: true, LookAtScreen: true, ScreenCapture: true, DesktopControl: true,
        LocalMcp: true, SpeechSpeed: true, Shortcuts: true, OpenLinks: true, AtomicActions: ["copy"],
        CodingAgents: ["claude_code"], SaveTranscripts: true, MeetingRecorder: true, VisibleTargets: true,
        RecallConversations: true, Translation: true, IslandHostsCall: false, BrowserAgent: true);

    [Fact]
    public void The_tools_offered_follow_the_capabilities_and_each_is_answered_here()
    {
        var offered = ClientToolAdvertising.Names(Everything, DesktopPlatform.Windows);

        // What the agent is offered the call answers: the engine's HostHandles as AppServices sets it,
        // save the two answered by frames of their own.
        Assert.All(offered.Except([ClientToolAdvertising.OpenLinkName, ClientToolAdvertising.MeetingRecorderName]),
            name => Assert.True(DesktopFunctionCalls.Handles(name) || ClientToolAdvertising.IsExecutable(name), name));
        Assert.Equal(offered.Count, offered.Distinct().Count());

        // Without desktop control, or on Linux, nothing that acts on the desktop is offered.
        var handsOff = ClientToolAdvertising.Names(Everything with { DesktopControl = false }, DesktopPlatform.Windows);
        Assert.Equal(
            [StartDictationTool.ToolName, StopDictationTool.ToolName, DesktopFunctionCalls.WorkOnMyComputer, DesktopFunctionCalls.OpenAppName,
             DesktopControlActions.CopyTextName, DesktopControlActions.ControlWindowName, BrowserTaskTool.ToolName],
            offered.Except(handsOff));
        Assert.Equal(handsOff, ClientToolAdvertising.Names(Everything, DesktopPlatform.Linux));

        // The coding tools need a coding agent; the local MCP ones need a local server.
        var noCoder = ClientToolAdvertising.Names(Everything with { CodingAgents = [] }, DesktopPlatform.Windows);
        Assert.Equal([CodingJobsTool.ToolName, CodingSessionTool.ToolName], offered.Except(noCoder));
        var noServer = ClientToolAdvertising.Names(Everything with { LocalMcp = false }, DesktopPlatform.Windows);
        Assert.Equal([.. LocalMcpTool.Names, CodingSessionTool.ToolName], offered.Except(noServer));
    }

    [Fact]
    public async Task An_offline_command_counts_only_after_the_wake_phrase_opening_the_utterance()
    {
        var wake = OfflineWakePhrase.Alone("Hey Cortex", 0.2);

        Assert.Equal("open notepad", wake.CommandAfter("Hey Cortex, open Notepad."));
        // Misheard within the tolerance.
        Assert.Equal("open notepad", wake.CommandAfter("hey kortex open notepad"));
        // Said alone: the next utterance is the command.
        Assert.Equal("", wake.CommandAfter("Hey Cortex."));
        Assert.Null(wake.CommandAfter("open notepad hey cortex"));
        Assert.Null(wake.CommandAfter("hey cortana open notepad"));
        Assert.Null(wake.CommandAfter("hey"));

        // In a session the wake starts dictation, which goes on without one until it is stopped.
        var heard = new Heard("hey cortex start dictating", "dear sam", "stop dictating", "copy that");
        var mouth = new Mouth();
        var field = new Field();
        var steps = new List<FastIntent>();
        await using var session = new OfflineCommandSession(
            OfflineCommands.Shared, heard, mouth,
            (intent, _, _) =>
            {
                steps.Add(intent);
                return Task.FromResult<FastPathResult>(new FastPathResult.Miss("unsupported"));
            },
            DesktopPlatform.Windows, commandAfterWake: wake, dictation: field)
        {
            // Only the first utterance follows a fresh wake.
            ExpectsAddress = () => heard.Taken == 1,
        };
        await session.StartAsync().WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal(["dear sam"], field.Written);
        Assert.Equal(["Dictating.", "Stopped dictating."], mouth.Said);
        Assert.Empty(steps);
    }

    /// <summary>What the microphone and recognizer hear: a fixed list of utterances, then nothing.</summary>
    sealed class Heard(params string[] lines) : IOfflineHearing
    {
        readonly Queue<string> left = new(lines);
        public int Taken { get; private set; }
        public Task<string?> NextAsync(CancellationToken ct)
        {
            if (left.Count == 0) return Task.FromResult<string?>(null);
            Taken++;
            return Task.FromResult<string?>(left.Dequeue());
        }
        public ValueTask DisposeAsync() => ValueTask.CompletedTask;
    }

    /// <summary>The text field in front that dictation types into.</summary>
    sealed class Field : IDictationField
    {
        public List<string> Written { get; } = [];
        public string? Target() => "Notepad";
        public Task<bool> WriteAsync(string text, CancellationToken ct)
        {
            Written.Add(text);
            return Task.FromResult(true);
        }
    }

    [Fact]
    public async Task A_translation_left_open_at_exit_is_offered_once_at_the_next_start_until_it_is_saved()
    {
        var folder = Path.Combine(Path.GetTempPath(), "cortex-held-" + Guid.NewGuid().ToString("N"));
        var pair = new TranslateLanguagePair("en", "es");
        var saved = new List<CallRecord>();
        try
        {
            // First run: one translation saved and confirmed before anything was kept, one left open at exit.
            var first = new TranslatedCalls(new HeldCallStore(folder));
            var done = first.Open(pair, saved.Add, "ana");
            done.End();
            first.Forget(done.Id);
            var open = first.Open(pair, saved.Add, "ana");
            open.Observe([new TranslateTurn("t1", true, null, "Hello", "Hola", true)]);
            first.Flush();
            Assert.Equal([done.Id, open.Id], saved.Select(record => record.Id));

            var offered = new List<CallRecord>();
            Task Offer(CallRecord record)
            {
                offered.Add(record);
                return Task.CompletedTask;
            }

            // Next start: offered to its owner, once; not to anyone else.
            var next = new TranslatedCalls(new HeldCallStore(folder));
            await next.RecoverAsync("ben", _ => false, Offer);
            Assert.Empty(offered);
            await next.RecoverAsync("ana", _ => false, Offer);
            var record = Assert.Single(offered);
            Assert.Equal(open.Id, record.Id);
            Assert.Equal("Hello — Hola", Assert.Single(record.Entries).Text);

            // Saved at last: the start after that offers nothing.
            next.Forget(record.Id);
            offered.Clear();
            await new TranslatedCalls(new HeldCallStore(folder)).RecoverAsync("ana", _ => false, Offer);
            Assert.Empty(offered);
        }
        finally
        {
            if (Directory.Exists(folder)) Directory.Delete(folder, recursive: true);
        }
    }
}
