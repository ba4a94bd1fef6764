/*
 * Runs whole calls against the rig's scripted voice server and records what the app sends. Each
 * test takes a call live, drives it through commands, keys or server messages, and waits with
 * CallRig.Until for the effect to show. It then checks the call view model, the server's record of
 * message types, and the island cards. Speaker and Sheet fake the audio playback and the desktop
 * task sheet so their effects can be counted.
 */
using Cortex.App.Call;
using Cortex.App.Island;
using Cortex.App.TaskSheet;
using Cortex.App.ViewModels;
using Cortex.Core.Audio;
using Cortex.Core.CallKey;
using Cortex.Core.Desktop.Capture;
using Cortex.Wire.Desktop;

namespace Cortex.Tests.CallSession;

public class CallSessionTests
{
    [Fact]
    public async Task A_call_runs_from_start_to_end_with_its_transcript()
    {
        // The rig is disposed asynchronously, which shuts it down at the end of each test.
        await using var rig = new CallRig();
        var call = await rig.LiveAsync();
        var ended = 0;
        call.Ended += () => ended++;
        Assert.True(call.TalksOnThisPc);
        // Taking the call live minted one session.
        Assert.Equal(1, rig.Server.Mints);

        call.Draft = "what's on today";
        // Sending clears the draft and adds the user's line. The scripted server answers by
        // echoing the text after "You said: ".
        call.SendCommand.Execute(null);
        await CallRig.Until(() => call.Transcript.Count == 2, "the reply");

        Assert.Equal("", call.Draft);
        Assert.Equal(TranscriptRole.User, call.Transcript[0].Role);
        Assert.Equal("what's on today", call.Transcript[0].Text);
        Assert.Equal("You said: what's on today", call.Transcript[1].Text);
        Assert.Equal(TranscriptRole.Agent, call.Transcript[1].Role);
        Assert.NotNull(call.Transcript[1].Stamp);
        // The server saw the start message and then the typed text, in that order.
        Assert.Equal(["start", "text_input"], rig.Server.Types);

        // Ending by button sends end and raises Ended once. The source stays readable in
        // EndAskedBy.
        await call.EndAsync(CallEndSource.Button);
        await CallRig.Until(() => ended == 1, "the end");
        Assert.Equal(CallPhase.Ended, call.Phase);
        Assert.Equal(CallEndSource.Button, call.EndAskedBy);
        Assert.Equal("end", rig.Server.Types[^1]);
        // Once the call has ended, ClearConversation succeeds and empties the transcript.
        Assert.True(call.ClearConversation());
        Assert.Empty(call.Transcript);
    }

    [Fact]
    public async Task Mute_keys_flip_the_call_and_say_so()
    {
        await using var rig = new CallRig();
        var call = await rig.LiveAsync();
        var log = new List<string>();
        var said = new List<string>();
        var speaker = new Speaker();
        // Each feedback writes to the log, plays on the speaker it gets from the factory, and
        // speaks through said.
        var mic = new MicMuteFeedback(log.Add, () => speaker, said.Add);
        var sound = new SoundMuteFeedback(log.Add, () => speaker, said.Add);
        mic.Attach(call);
        sound.Attach(call);

        // One 640-byte frame fed to the mic reaches the server as one audio frame.
        rig.Audio.Feed(new byte[640]);
        await CallRig.Until(() => rig.Server.AudioFrames == 1, "the mic's audio");

        Assert.True(MicMuteKey.Press(call, null));
        await CallRig.Until(() => call.IsMuted, "the mute");
        // This frame is fed while muted, and AudioFrames stays at 1 below, so it never reached the
        // server.
        rig.Audio.Feed(new byte[640]);
        Assert.True(SoundMuteKey.Press(call, null));
        // The button unmutes the mic, and the log tags this change with by=button.
        call.ToggleMute(ToggleSource.Button);
        await CallRig.Until(() => !call.IsMuted, "the unmute");

        Assert.Equal(1, rig.Server.AudioFrames);
        Assert.True(rig.Audio.OutputMuted);
        Assert.Equal(["[mic] muted=true by=hotkey", "[sound] muted=true by=hotkey", "[mic] muted=false by=button"], log);
        // Only the hotkeys speak; the mic's blip stays quiet while sound is off.
        Assert.Equal(["Microphone off", "Sound off"], said);
        // Two blips played, one for each hotkey press.
        Assert.Equal(2, speaker.Played);
        Assert.Equal("Off", call.SoundStateText);
    }

    [Fact]
    public async Task A_call_shows_its_ticket_form_approval_and_desktop_task()
    {
        await using var rig = new CallRig();
        var call = await rig.LiveAsync();
        var sheet = new Sheet();
        // The call gets the sheet first and is then marked as linked to the desktop.
        call.AttachDesktop(sheet);
        call.SetDesktopLinked(true);

        await rig.Server.SendAsync(new { type = "ticket_form", id = "f", form_id = "form-1", tracker = "linear", tracker_label = "Linear", title = "Checkout times out", description = "After 30 s", destination = "Web" });
        await CallRig.Until(() => call.HasPinned, "the ticket form");
        // A ticket_form message pins an entry whose card carries the form id.
        var form = call.PinnedEntry!.Card!;
        Assert.Equal("form-1", form.FormId);
        form.SubmitCommand.Execute(null);
        await CallRig.Until(() => rig.Server.Types.Contains("ticket_form_submit"), "the filed ticket");
        // Submitting from the pinned card sends ticket_form_submit with the same form id.
        Assert.Equal("form-1", rig.Server.Last("ticket_form_submit").GetProperty("form_id").GetString());

        await rig.Server.SendAsync(new { type = "mcp_action_approval", action_id = "act-1", server = "Linear", tool = "create_issue", inputs = "{}", title = "Create an issue", destructive = false });
        await CallRig.Until(() => call.HasMcpApprovals, "the approval");
        // While the approval waits, the island shows the tool-approval card.
        Assert.Equal(IslandWaiting.ToolApproval, IslandWaitingCards.Of(call));
        // The program posts the decision to the service's API, as AppServices.CreateEngine joins it.
        var served = new System.Collections.Concurrent.ConcurrentQueue<string>();
        // Log receives each request the server handles, so the decision's POST can be seen.
        rig.Server.Log = served.Enqueue;
        call.McpApprovals[0].ApproveCommand.Execute(null);
        await CallRig.Until(() => served.Contains("POST /v1/mcp/actions/act-1/decision"), "the decision");
        // A result of sent finishes the approval as a success.
        await rig.Server.SendAsync(new { type = "mcp_action_result", action_id = "act-1", outcome = "sent" });
        await CallRig.Until(() => call.McpApprovals[0].IsFinished, "the outcome");
        Assert.True(call.McpApprovals[0].Succeeded);

        await rig.Server.SendAsync(new { type = "desktop_task", id = "t", call_id = "task-1", phase = "AwaitingDecision", goal = "Post the notes", plan_steps = new[] { "Open Slack" } });
        await CallRig.Until(() => call.Rows.Any(row => row.Payload is DesktopTaskLineViewModel), "the desktop task");
        var task = (DesktopTaskLineViewModel)call.Rows.Single(row => row.Kind == TranscriptKind.DesktopTask).Payload!;
        Assert.True(call.ShowsTaskPhase("task-1", DesktopTaskPhase.AwaitingDecision));
        // A desktop task waiting for a decision leaves Of on ToolApproval. Its own waiting model
        // is still found under the key waiting-task- plus the task's call id.
        Assert.Equal(IslandWaiting.ToolApproval, IslandWaitingCards.Of(call));
        Assert.Equal("waiting-task-task-1", IslandWaitingCards.Model(call, IslandWaiting.DesktopTask)!.Key);
        // Allowing a task step calls ApproveStep on the sheet.
        task.AllowCommand.Execute(null);
        Assert.Equal(["step"], sheet.Answers);
        Assert.True(task.AllowSent);

        sheet.Now = TaskSheetSnapshot.Idle with { Phase = TaskPhase.Running };
        // A running snapshot, followed by a Changed notice, turns the desktop glyph to Working.
        sheet.Move();
        Assert.Equal(DesktopGlyphState.Working, call.DesktopGlyph);
    }

    [Fact]
    public async Task A_card_the_server_sends_reaches_the_transcript_with_its_kind_and_payload()
    {
        await using var rig = new CallRig();
        var call = await rig.LiveAsync();

        // Each card message lands as a transcript entry of its kind, with a typed payload. The
        // test waits for the last one sent, the result link.
        await rig.Server.SendAsync(new { type = "weather_card", id = "w", text = "Weather in Brooklyn", location = "Brooklyn",
            temperature = "68", unit = "Fahrenheit", weather = "Clear", forecast = new[] { new { day = "Thursday", weather = "Sunny", high = "71", low = "58" } } });
        await rig.Server.SendAsync(new { type = "movie_card", id = "m", text = "Showings tonight", title = "Arrival", when = "Tonight",
            url = "https://example.com/arrival", theaters = new[] { new { name = "Metrograph", distance = "1.2 mi", showtimes = new[] { "7:10", "9:40" } } } });
        await rig.Server.SendAsync(new { type = "score_card", id = "s", text = "Last night's game", games = new[] { new { status = "final",
            detail = "", date = "Mar 3", winner = "Knicks", teams = new[] { new { name = "Knicks", score = "112", rank = "3" }, new { name = "Nets", score = "104", rank = "9" } } } } });
        await rig.Server.SendAsync(new { type = "result_link", id = "r", text = "Here's the checklist.", url = "https://notion.so/launch", label = "Launch checklist", detail = "Notion" });
        await CallRig.Until(() => call.Transcript.Any(entry => entry.Kind == TranscriptKind.ResultLink), "the cards");

        var weather = Assert.IsType<Cortex.Wire.Voice.WeatherCard>(call.Transcript.Single(entry => entry.Kind == TranscriptKind.Weather).Payload);
        Assert.Equal(("Brooklyn", "71"), (weather.Location, weather.Forecast[0].High));
        var movie = Assert.IsType<Cortex.Wire.Voice.MovieCard>(call.Transcript.Single(entry => entry.Kind == TranscriptKind.Movie).Payload);
        Assert.Equal(("Arrival", "9:40"), (movie.Title, movie.Theaters[0].Showtimes[1]));
        var game = Assert.IsType<Cortex.Wire.Voice.ScoreCard>(call.Transcript.Single(entry => entry.Kind == TranscriptKind.Score).Payload).Games[0];
        // A final game shows the chip FINAL. The Nets' 104 against the winning Knicks marks them
        // as the loser.
        Assert.Equal(("FINAL", "104"), (GameStatus.Chip(game.Status, game.Detail, game.Date), game.Teams[1].Score));
        Assert.True(GameStatus.IsLoser(game.Teams[1].Name, game.Winner, game.Status));
        var link = Assert.IsType<Cortex.Core.Voice.ResultLinkRef>(call.Transcript.Single(entry => entry.Kind == TranscriptKind.ResultLink).Payload);
        Assert.Equal(new Uri("https://notion.so/launch"), link.Url);
    }

    [Fact]
    public async Task A_call_whose_session_cannot_be_minted_stays_on_screen_with_its_error()
    {
        await using var rig = new CallRig();
        // The server refuses to mint, so the call cannot start.
        rig.Server.MintFails = true;
        var ended = 0;
        rig.Call.Ended += () => ended++;

        await rig.Call.StartAsync();
        await CallRig.Until(() => rig.Call.Phase == CallPhase.Ended, "the failed start");

        Assert.Equal("Couldn't start the call: the voice service didn't answer.", rig.Call.ErrorMessage);
        Assert.True(rig.Call.StatusIsError);
        Assert.Equal(rig.Call.ErrorMessage, rig.Call.StatusLine);
        // A start that fails ends the call without raising Ended and offers no retry link. The
        // island's call-failed card offers Try again instead.
        Assert.Equal(0, ended);
        Assert.False(rig.Call.OffersRetry);
        Assert.Equal(IslandWaiting.CallFailed, IslandWaitingCards.Of(rig.Call));
        Assert.Equal("Try again", IslandWaitingCards.Model(rig.Call, IslandWaiting.CallFailed)!.Primary!.Label);
    }

    [Fact]
    public async Task A_line_that_drops_and_cannot_come_back_offers_a_retry()
    {
        await using var rig = new CallRig();
        var call = await rig.LiveAsync();
        // Minting fails from here on, so the reconnect after the drop cannot get a session.
        rig.Server.MintFails = true;

        await rig.Server.DropAsync();
        await CallRig.Until(() => call.Phase == CallPhase.Ended, "the dropped call");

        // The failed reconnect is recorded in the snapshot, and the call offers a retry link.
        Assert.True(call.Snapshot.ReconnectFailed);
        Assert.True(call.OffersRetry);
        Assert.Equal("Tap to try again", call.RetryLinkText);
    }

    /// <summary>The speaker the blips play on: each plays at once to its end.</summary>
    sealed class Speaker : IAudioPlayback
    {
        /// <summary>
        /// Counts every Play call.
        /// </summary>
        public int Played;
        public event Action? Finished;
        /// <summary>
        /// The empty accessors keep no handler, so Failed never fires.
        /// </summary>
        public event Action<Exception>? Failed { add { } remove { } }
        public TimeSpan Position => TimeSpan.Zero;
        public TimeSpan? Duration => null;

        /// <summary>
        /// Play raises Finished before it returns, so every blip ends at once.
        /// </summary>
        public void Play(AudioClip clip)
        {
            Played++;
            Finished?.Invoke();
        }

        public void Pause() { }
        public void Resume() { }
        public void Stop() { }
    }

    /// <summary>The desktop task runner's sheet, standing where the Windows runner does.</summary>
    sealed class Sheet : ITaskSheet
    {
        /// <summary>
        /// A test assigns Now and then calls Move, which raises Changed so the call reads the new
        /// snapshot.
        /// </summary>
        public TaskSheetSnapshot Now = TaskSheetSnapshot.Idle;
        public List<string> Answers { get; } = [];
        public TaskSheetSnapshot Snapshot => Now;
        public event Action? Changed;
        public void Move() => Changed?.Invoke();
        /// <summary>
        /// Each answer adds a tag to Answers, so the tests can check which sheet call a command
        /// made.
        /// </summary>
        public void ApprovePlan() => Answers.Add("plan");
        public void DeclinePlan() => Answers.Add("no plan");
        public void ApproveStep() => Answers.Add("step");
        public void DeclineStep() => Answers.Add("no step");
        public void Stop() => Answers.Add("stop");
        public void KeepCurrentTask() { }
        public void AcceptReplacement() { }
        public void Dismiss() { }
        public string RunLogText() => "";
    }

    /// <summary>
    /// Disposing runs the stop action passed in, once for each Dispose call.
    /// </summary>
    sealed class Following(Action stop) : IDisposable
    {
        public void Dispose() => stop();
    }
}
