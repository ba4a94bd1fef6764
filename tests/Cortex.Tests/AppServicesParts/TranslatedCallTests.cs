/*
 * Tests translation in a call end to end: real AppServices and ShellViewModel wired to a local
 * AssistantServer and a silent microphone. Each test instance gets a fresh settings folder. Each
 * test attaches the event handlers App would attach, drives the call, and waits on observable
 * state. The tests cover the agent's start-translation tool call handing the call over to a
 * translation pair, and a finished translation saved to call history with the call's earlier
 * lines. They also cover a failed save being kept and retried exactly once across two recoveries.
 */
using Cortex.App.Composition;
using Cortex.App.ViewModels;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Stubs.Assistant;
using CallPhase = Cortex.App.ViewModels.CallPhase;

namespace Cortex.Tests.AppServicesParts;

/// <summary>A call's translation, through AppServices and the shell as App joins them, over the stand-in server.</summary>
public sealed class TranslatedCallTests : IAsyncDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder and server.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("cortex-translated-").FullName;
    readonly AssistantServer server = new();
    readonly AppServices services;
    readonly ShellViewModel shell;

    public TranslatedCallTests()
    {
        services = ProgramServices.Build(ProgramServices.SettingsAt(folder, server.Base, server.Agent, server.Cognito),
            microphone: new SilentAudioDevice());
        shell = new ShellViewModel(new CallViewModel(services.CreateCallSession(), new InlineContext()));
    }

    /// <summary>
    /// Disposed in reverse of creation: the call, then the services that made it, then the server,
    /// then the folder.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await shell.Call.DisposeAsync();
        await services.DisposeAsync();
        await server.DisposeAsync();
        Directory.Delete(folder, recursive: true);
    }

    [Fact]
    public async Task The_agents_start_translation_hands_the_call_over_and_the_shell_starts_the_pair()
    {
        // As App joins them.
        services.TranslateRequested += (request, callUp) => _ = shell.HandOverToTranslateAsync(request, callUp, services.KeyValues);
        await LiveAsync();

        // Acts as the agent calling the start-translation tool with the two languages.
        await server.SendAsync(new { type = "function_call", id = "t1", name = StartTranslationTool.ToolName,
            arguments = new { yours = "en", theirs = "fr" } });

        // Two starts: one from LiveAsync for the live call, and one for the translation pair.
        await Wait.Until(() => shell.Call.TranslateModeOn && server.Types.Count(type => type == "start") == 2, "the translation's start");
        Assert.Equal(("translate", "fr"), (server.Last("start").GetProperty("mode").GetString(), server.Last("start").GetProperty("theirs").GetString()));
        Assert.True(shell.IsCallPresented);
    }

    [Fact]
    public async Task A_finished_translated_call_is_saved_with_the_calls_lines_and_listed_by_the_call_history()
    {
        // As App joins them: a finished call is saved to the call history on the service, then no longer held.
        var history = new CallHistoryStore(services.Http);
        // As in App, the call is marked saved only when the history accepted it.
        async Task SaveCall(CallRecord record)
        {
            if (await history.SaveAsync(record)) services.CallSaved(record.Id);
        }
        services.CallFinished += record => _ = SaveCall(record);
        await LiveAsync();
        shell.Call.Draft = "Help me talk to Amélie";
        shell.Call.SendCommand.Execute(null);
        await Wait.Until(() => shell.Call.Transcript.Count == 2, "the typed line and its answer");

        await shell.Call.StartTranslationAsync(new TranslateLanguagePair("en", "fr"));
        await Wait.Until(() => shell.Call.Phase == CallPhase.Live && shell.Call.TranslateModeOn, "a live translation");
        shell.Call.TranslatePicker.EndCommand.Execute(null);

        // Waits for the local record first, then fetches from the server so the saved copy's lines
        // are checked.
        await Wait.Until(() => history.Records.Any(call => call.Title == "Translation en–fr"), "the saved translation");
        await history.FetchFromServerAsync();
        var saved = Assert.Single(history.Records, call => call.Title == "Translation en–fr");
        Assert.Equal([new CallRecordEntry("user", "Help me talk to Amélie"), new CallRecordEntry("assistant", "You said: Help me talk to Amélie")],
            saved.Entries);
    }

    [Fact]
    public async Task A_translation_whose_saving_failed_stays_held_and_is_saved_once_at_the_next_recovery()
    {
        // Refuses call saves, so the first save fails.
        var api = new AssistantApi { Refuse = { "POST v1/calls" } };
        var history = new CallHistoryStore(api.Client());
        // As App joins them, the save kept to be awaited. The held calls are the data root's, which other tests share.
        var saves = new List<Guid>();
        async Task SaveCall(CallRecord record)
        {
            lock (saves) saves.Add(record.Id);
            if (await history.SaveAsync(record)) services.CallSaved(record.Id);
        }
        Task? saving = null;
        Guid? mine = null;
        services.CallFinished += record =>
        {
            mine = record.Id;
            saving = SaveCall(record);
        };

        await shell.Call.StartTranslationAsync(new TranslateLanguagePair("en", "de"));
        await Wait.Until(() => shell.Call.Phase == CallPhase.Live && shell.Call.TranslateModeOn, "a live translation");
        shell.Call.TranslatePicker.EndCommand.Execute(null);
        await Wait.Until(() => saving is not null, "the translation's save");
        // Awaited so the failed save has settled before the test checks that nothing was saved.
        await saving!;
        Assert.Empty(history.Records);

        api.Refuse.Clear();
        // The first recovery saves the held call; the second must find it in the records through
        // the delegate and skip it.
        await services.RecoverHeldCallsAsync(id => history.Records.Any(call => call.Id == id), SaveCall);
        await services.RecoverHeldCallsAsync(id => history.Records.Any(call => call.Id == id), SaveCall);

        Assert.Equal("Translation en–de", Assert.Single(history.Records, call => call.Id == mine).Title);
        // Two attempts for this call: the refused one and one from recovery; held calls from other
        // tests add only their own ids.
        lock (saves) Assert.Equal(2, saves.Count(id => id == mine));
    }

    /// <summary>
    /// Starts the call and waits until it is live and listening, which the tests' later steps rely
    /// on.
    /// </summary>
    async Task LiveAsync()
    {
        await shell.Call.StartAsync();
        await Wait.Until(() => shell.Call.Phase == CallPhase.Live && shell.Call.IsListening, "a live call");
    }
}
