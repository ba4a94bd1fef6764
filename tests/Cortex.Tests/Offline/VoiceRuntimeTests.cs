using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;

namespace Cortex.Tests.Offline;

public class VoiceRuntimeTests
{
    static VoiceRuntimeStore Store(RuntimeMachine machine, string? folder, InMemoryUserSettings? settings = null, bool speechServerUp = true) => new(
        machine, settings ?? new InMemoryUserSettings(), () => new Uri("ws://127.0.0.1:8320/v1/agent/converse"),
        _ => Task.FromResult(new LocalAgentCheckResult(machine.Serving ? LocalAgentVerdict.Confirmed : LocalAgentVerdict.NoListener, "")),
        () => folder, () => true, _ => Task.FromResult(speechServerUp));

    [Fact]
    public async Task Card_starts_the_runtime_and_stops_it()
    {
        using var folder = new RuntimeFolder();
        var machine = new RuntimeMachine(folder.Path);
        using var card = new VoiceRuntimeViewModel(Store(machine, folder.Path));
        await card.Start();
        Assert.True(card.IsCortexs);
        Assert.Equal(("Not running", "Start"), (card.StatusLine, card.ActionLabel));

        // The fake runs at once, so the card is Ready straight away, shows the address from the
        // configured URL and offers no action.
        card.ActionCommand.Execute(null);
        Assert.Equal("Ready", card.StatusLine);
        Assert.Equal("Running at 127.0.0.1:8320. Started by you, just now.", card.DetailLine);
        Assert.False(card.HasAction);

        card.StopCommand.Execute(null);
        Assert.Equal(("Stopped", "Stopped by you, just now.", "Start"), (card.StatusLine, card.DetailLine, card.ActionLabel));
    }

    [Fact]
    public async Task Folder_problems_ask_for_set_up()
    {
        using var empty = new RuntimeFolder(complete: false);
        // A null folder gives NoFolder with a Set up action that picks a folder.
        var none = new VoiceRuntimeViewModel(Store(new RuntimeMachine(empty.Path), null));
        await none.Start();
        Assert.Equal((VoiceRuntimeText.NoFolder, "Set up", true), (none.StatusLine, none.ActionLabel, none.ActionPicksFolder));

        var store = Store(new RuntimeMachine(empty.Path), null);
        var card = new VoiceRuntimeViewModel(store);
        // Picking an incomplete folder keeps its path but says it isn't the runtime. Ensuring the
        // runtime runs then shows no progress and offers set-up for calls.
        await card.Picked(empty.Path);
        Assert.Equal((empty.Path, VoiceRuntimeText.NotTheRuntime), (card.FolderValue, card.StatusLine));
        await store.EnsureRunningAsync(VoiceRuntimeTrigger.Manual);
        Assert.Null(store.Progress);
        Assert.Equal(VoiceRuntimeCallOffer.SetUp, store.CallOffer);
    }

    [Fact]
    public async Task Failed_starts_say_why_and_offer_try_again()
    {
        using var folder = new RuntimeFolder();
        // With the speech server reported down, starting fails with SpeechServerDown, and the
        // action becomes Try again.
        var down = new VoiceRuntimeViewModel(Store(new RuntimeMachine(folder.Path), folder.Path, speechServerUp: false));
        await down.Start();
        down.ActionCommand.Execute(null);
        Assert.Equal((VoiceRuntimeText.SpeechServerDown, "Try again"), (down.StatusLine, down.ActionLabel));

        // Start exits 1 after printing one line. The status keeps the text after "error: " without
        // its final period, and the detail quotes the whole line.
        var machine = new RuntimeMachine(folder.Path) { StartExit = 1, Says = "error: port 8320 is taken." };
        var exited = new VoiceRuntimeViewModel(Store(machine, folder.Path));
        await exited.Start();
        exited.ActionCommand.Execute(null);
        Assert.Equal("Couldn't start: port 8320 is taken", exited.StatusLine);
        Assert.Equal("The voice runtime didn't start: error: port 8320 is taken.", exited.DetailLine);
    }

    [Fact]
    public async Task Something_else_answering_is_used_instead_only_when_asked()
    {
        using var folder = new RuntimeFolder();
        var machine = new RuntimeMachine(folder.Path);
        var settings = new InMemoryUserSettings();
        // The source is stored as "cortex", yet the check confirms while the machine isn't
        // serving, so something else answers on the port and the card offers UseThatOne.
        settings.Set("offline.voice_runtime.source", "cortex");
        var store = Store(machine, folder.Path, settings);
        var card = new VoiceRuntimeViewModel(store);
        await card.Start();

        store.Heard(new LocalAgentCheckResult(LocalAgentVerdict.Confirmed, ""));
        Assert.Equal(VoiceRuntimeText.UseThatOne, card.ActionLabel);
        Assert.Equal(VoiceRuntimeText.PortTakenAt("127.0.0.1:8320"), card.DetailLine);

        // Accepting marks the runtime as yours. EnsureRunningAsync then leaves the machine
        // stopped, and the call offer is Unreachable.
        card.ActionCommand.Execute(null);
        Assert.True(card.IsYours);
        Assert.Equal(VoiceRuntimeText.Yours("127.0.0.1:8320"), card.StatusLine);
        await store.EnsureRunningAsync(VoiceRuntimeTrigger.Manual);
        Assert.False(machine.Serving);
        Assert.Equal(VoiceRuntimeCallOffer.Unreachable, store.CallOffer);
    }
}
