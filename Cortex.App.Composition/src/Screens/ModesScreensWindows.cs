using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cortex.App.Composition;
using Cortex.App.DemoMode;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Pages.Home;
using Cortex.App.Pages.Notes;
using Cortex.App.Settings;
using Cortex.App.Shell.Studio;
using Cortex.App.ViewModels;
using Cortex.Core.Analytics;
using Cortex.Core.Audio;
using Cortex.Core.Desktop;
using Cortex.Core.Features;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.ReadAloud;
using Cortex.Core.Features.TicketForm;
using Cortex.Core.Features.Today;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Core.Screens;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;
using CallPhase = Cortex.App.ViewModels.CallPhase;

namespace Cortex.App.Screens;

/// <summary>Puts the Home page into a fixed state: its tiles, the briefing with a fixed day,
/// the offline nudge, or one of the Studio hero's slides.</summary>
public static class ModesScreens
{
    public const string Kind = "modes";

    /// <summary>Shows the asked-for Home state, or returns why it can't.</summary>
    public static string? Show(string state, ShellViewModel shell)
    {
        // Clears any fixed day and resets the Studio slide left by an earlier pose, so every state
        // starts from the same base; the page switches to Home before it is known whether Home
        // exists.
        Hide(shell);
        shell.Destination = ShellDestination.Home;
        var home = shell.Home;
        if (home is null)
        {
            return "this run has no Home";
        }
        // Each known case returns null once posed; any other name falls to the default arm, which
        // lists all six accepted names.
        switch (state)
        {
            case "home-tiles":
                return null;
            case "home-briefing":
                // The briefing gets a sample day built from the still clock, so its meeting times
                // line up with the hour being posed.
                home.ShowFixedToday(FixedDay(ScreensStill.Clock.GetUtcNow()));
                return null;
            case "home-offline":
                // Sign-in is moved aside here and in the Studio cases; the tiles and briefing
                // cases leave it as it is.
                CallScreens.StepSignInAside(shell);
                var nudge = home.OfflineNudge;
                if (nudge is null)
                {
                    return "this run has no offline nudge";
                }
                // Reports the network as down to the nudge, which is the state being posed.
                nudge.NetworkChanged(false);
                return null;
            // The three Studio states share one setup, and the state picks the slide at the end;
            // studio-island is the switch's fallback arm.
            case "studio-island":
            case "studio-day":
            case "studio-tour":
                var studio = home.Studio;
                if (studio is null)
                {
                    return "the Studio window is off (CORTEX_STUDIO_WINDOW=1)";
                }
                CallScreens.StepSignInAside(shell);
                // The Studio states also load the fixed day, so the hero is posed with the sample
                // meetings and messages.
                home.ShowFixedToday(FixedDay(ScreensStill.Clock.GetUtcNow()));
                if (state == "studio-tour")
                {
                    // Only the tour state turns the tour offer on before its slide is shown.
                    studio.OffersTour = true;
                }
                studio.Show(state switch
                {
                    "studio-day" => StudioHeroSlide.Day,
                    "studio-tour" => StudioHeroSlide.Tour,
                    _ => StudioHeroSlide.Island,
                });
                return null;
            default:
                return "unknown modes state '" + state + "' (home-tiles, home-briefing, home-offline, studio-island, studio-day, studio-tour)";
        }
    }

    /// <summary>A sample day around the current hour: three meetings, three messages and two
    /// suggested actions.</summary>
    public static TodayResponse FixedDay(DateTimeOffset now)
    {
        // Truncates to the start of the current hour and keeps the offset. For example,
        // 14:37:12+02:00 becomes 14:00:00+02:00, so e1 runs 14:00–15:00, e2 16:00–16:30 and e3
        // 18:00–18:30. Messages are dated from the unrounded now instead: m1 20 minutes ago, m2
        // two hours ago, m3 five hours ago.
        var hour = new DateTimeOffset(now.Year, now.Month, now.Day, now.Hour, 0, 0, now.Offset);
        // Calendar and email are both marked Connected, and the suggested actions point back at
        // items by id: a1 at message m1 and a2 at event e2.
        return new TodayResponse(
            null,
            null,
            new TodayCalendar(TodaySourceState.Connected,
            [
                new TodayEvent("e1", "Design review with Priya and Sam", At(hour), At(hour.AddHours(1)), null, null),
                new TodayEvent("e2", "Acme contract call", At(hour.AddHours(2)), At(hour.AddHours(2.5)), null, null),
                new TodayEvent("e3", "Pick up the kids", At(hour.AddHours(4)), At(hour.AddHours(4.5)), null, null),
            ]),
            new TodayEmail(TodaySourceState.Connected,
            [
                new TodayMessage("m1", "Sarah Lee", "Q4 plan", At(now.AddMinutes(-20)), "Wants the Q4 numbers before Friday's review", true),
                new TodayMessage("m2", "Acme Legal", "Contract redlines for review", At(now.AddHours(-2)), null, null),
                new TodayMessage("m3", "Priya Shah", "Slides for tomorrow", At(now.AddHours(-5)), null, null),
            ], true),
            "Send Sarah the Q4 numbers before the Acme call at two.",
            [
                new TodayAction("a1", "Reply to Sarah about the Q4 numbers", "She needs them before Friday's review", "email", "m1"),
                new TodayAction("a2", "Read the Acme redlines", "The contract call is at two", "calendar", "e2"),
            ],
            new TodayNext("e1", "Design review with Priya and Sam", At(hour), At(hour.AddHours(1)), null, "Bring the Q3 mockups"));

        // Formats every time as a wire timestamp string, which is the form the Today records are
        // built with here.
        static string At(DateTimeOffset moment) => WireTimestamp.Iso(moment);
    }

    /// <summary>Takes the fixed day off Home and puts the Studio hero back on its first slide.</summary>
    public static void Hide(ShellViewModel shell)
    {
        var home = shell.Home;
        if (home is null)
        {
            return;
        }
        // Null takes the fixed day off Home; the Studio goes back to AllSlides[0] whichever slide
        // the pose chose.
        home.ShowFixedToday(null);
        home.Studio?.Show(StudioHeroViewModel.AllSlides[0]);
    }
}

/// <summary>Puts the note-taking page, and meeting mode, into a fixed state driven by a
/// scripted session.</summary>
public static class NotesScreens
{
    public const string Kind = "notes-state";

    /// <summary>
    /// The only state that turns spoken answers on.
    /// </summary>
    private const string SpeakingState = "meeting-speaking";

    /// <summary>What the presenting page says verbatim, and what the spoken stand-in reads
    /// aloud.</summary>
    private const string SpokenAnswer =
        "Wednesday night, if engineering freezes the build on Tuesday.";

    /// <summary>
    /// Set on every ShowAsync and read by Features(), so its value carries over to later Features()
    /// calls until the next pose.
    /// </summary>
    private static bool spokenAnswersOn;

    public const string MeetingPrefix = "meeting-";

    /// <summary>
    /// Every timestamp in the scripted states comes from the still clock, so "seconds ago" values
    /// are relative to it.
    /// </summary>
    private static DateTimeOffset Now => ScreensStill.Clock.GetUtcNow();

    /// <summary>
    /// A computed property, so StartedAt is Now at the moment it is read; the States table reads it
    /// only once, when the class is initialized.
    /// </summary>
    private static NotetakeState Listening => NotetakeState.Initial with
    {
        StartedAt = Now,
        Connected = true,
        ModeActive = true,
        Guest = false,
    };

    /// <summary>
    /// Builds a final segment with id "s" plus the turn, timed secondsAgo before Now; for example,
    /// Said(2, 0, ..., 40) gives id "s2" for speaker 0, 40 seconds back.
    /// </summary>
    private static DiarizedSegment Said(int turn, int speaker, string text, int secondsAgo)
    {
        return new DiarizedSegment($"s{turn}", speaker, text, true, Now.AddSeconds(-secondsAgo));
    }

    /// <summary>The meeting features the scripted page runs with; spoken answers only in the
    /// speaking state.</summary>
    public static MeetingFeatures Features()
    {
        // The first flag is fixed on; the second follows spokenAnswersOn, so only the
        // meeting-speaking pose gets spoken answers.
        return new MeetingFeatures(true, spokenAnswersOn);
    }

    /// <summary>
    /// Meeting mode builds on Listening with two capture channels and system audio on.
    /// </summary>
    private static NotetakeState Meeting => Listening with
    {
        Meeting = true,
        Channels = 2,
        SystemSource = CaptureSourceState.On,
    };

    public static bool IsMeeting(string? state)
    {
        // Needs both the prefix and a known state, so an unknown name such as "meeting-foo" is
        // false, and so is null.
        return state != null && state.StartsWith(MeetingPrefix, StringComparison.Ordinal) && States.ContainsKey(state);
    }

    /// <summary>Puts up the note-taking page, or meeting mode for the <c>meeting-*</c> states,
    /// with the asked-for snapshot, or returns why it can't.</summary>
    public static async Task<string?> ShowAsync(string state, ShellViewModel shell, ScriptedNotetakeSession session, IKeyValueStore settings)
    {
        // The table holds null for "consent", so a successful lookup can still give a null
        // snapshot; only a null or unknown name is rejected.
        if (state == null || !States.TryGetValue(state, out var snapshot))
        {
            return $"unknown notes state '{state}' ({string.Join(", ", States.Keys)})";
        }
        // Clears sign-in, takes down a presented call and ends any running note-taking, so the new
        // pose doesn't mix with a live one.
        CallScreens.StepSignInAside(shell);
        if (shell.IsCallPresented)
        {
            shell.HideCallForSettings();
        }
        await EndAsync(shell);

        // The consent state is the only one with a null snapshot, and it is posed with no consent
        // stored; every other state stores consent as given.
        if (snapshot == null)
        {
            settings.Remove("notetake_consent_given");
        }
        else
        {
            settings.SetString("notetake_consent_given", "true");
        }

        // A null snapshot falls back to the initial state; Prepare stores it without raising
        // Changed.
        session.Prepare(snapshot ?? NotetakeState.Initial);
        // Set before the page is presented, so anything reading Features() while presenting sees
        // the new value.
        spokenAnswersOn = state == SpeakingState;
        if (spokenAnswersOn)
        {
            settings.SetString("meeting_spoken_answers", "true");
        }
        else
        {
            settings.Remove("meeting_spoken_answers");
        }
        if (IsMeeting(state))
        {
            // Every meeting case is posed past the first-show explainer.
            settings.SetString("meeting_disclosure_seen", "true");
            // Meeting states go to meeting mode and the rest to the notes page; both are presented
            // with a null argument.
            shell.PresentMeeting(null);
        }
        else
        {
            shell.PresentNotes(null);
        }

        if (spokenAnswersOn)
        {
            // After the page is up, Continue raises Changed with the answer text, and the same
            // text is read through the silent voice.
            session.Continue(current => current with { AgentText = SpokenAnswer });
            SpokenAnswers.Speak(SpokenAnswer);
        }
        // Gives the presented page 100 ms before the pose is reported done.
        await Task.Delay(100);
        return null;
    }

    /// <summary>Ends whatever note-taking the page is running.</summary>
    public static async Task EndAsync(ShellViewModel shell)
    {
        var notes = shell.Notes;
        if (notes != null && notes.IsRunning)
        {
            // Ends only a run that is in progress; a page that isn't running is left alone.
            await notes.EndAsync(false);
        }
        // A 50 ms pause follows whether or not anything was ended.
        await Task.Delay(50);
    }

    /// <summary>
    /// Three turns between speakers 0 and 1, placed 95, 70 and 40 seconds back.
    /// </summary>
    private static readonly IReadOnlyList<DiarizedSegment> Conversation =
    [
        Said(0, 0, "Let's go over the launch plan for Thursday. Design is done, and the copy is in review.", 95),
        Said(1, 1, "Marketing wants the landing page live by Wednesday night so the email can link to it.", 70),
        Said(2, 0, "That works if engineering can freeze the build on Tuesday.", 40),
    ];

    /// <summary>
    /// Six shorter turns for the meeting transcript, 140 down to 45 seconds back, with speakers
    /// alternating in pairs.
    /// </summary>
    private static readonly IReadOnlyList<DiarizedSegment> BackAndForth =
    [
        Said(0, 0, "Let's go over the launch plan for Thursday.", 140),
        Said(1, 0, "Design is done, and the copy is in review.", 132),
        Said(2, 1, "Marketing wants the landing page live by Wednesday night, so the email can link straight to it.", 110),
        Said(3, 1, "Can engineering hit that?", 101),
        Said(4, 0, "That works if they can freeze the build on Tuesday.", 70),
        Said(5, 1, "I'll check with them after this.", 45),
    ];

    /// <summary>
    /// Static fields initialize in textual order, so Conversation and BackAndForth are declared
    /// above this table; moved below it, they would still be null when the table is built.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, NotetakeState?> States = new Dictionary<string, NotetakeState?>(StringComparer.Ordinal)
    {
        ["consent"] = null,
        ["listening"] = Listening,
        ["transcript"] = Listening with
        {
            Segments = Conversation,
            InterimSegment = new DiarizedSegment("interim", 1, "I can send the checklist after this", false, Now),
            SpeakerNames = new Dictionary<int, string> { [1] = "Priya" },
        },
        ["notes"] = Listening with
        {
            Segments = Conversation,
            SpeakerNames = new Dictionary<int, string> { [1] = "Priya" },
            RollingSummary = "Launch is Thursday. Design is done and the copy is in review; the landing page goes live Wednesday night if the build freezes Tuesday.",
            ActionItems =
            [
                new NoteActionItem("a1", "Engineering freezes the build on Tuesday", 0),
                new NoteActionItem("a2", "Priya puts the landing page live Wednesday night", 1),
            ],
        },
        ["muted"] = Listening with
        {
            Paused = true,
            Segments = Conversation.Take(1).ToArray(),
        },
        ["conversation"] = Listening with
        {
            Segments = Conversation,
            InConversation = true,
            AgentText = "Engineering freezes the build Tuesday, the landing page goes live Wednesday night, and the email links to it Thursday.",
        },
        ["meeting-no-audio"] = Meeting with { NoAudio = true },
        ["meeting-offline"] = Meeting with
        {
            Segments = Conversation,
            SpeakerNames = new Dictionary<int, string> { [1] = "Priya" },
            Reconnecting = true,
            HeldSeconds = 12,
        },
        ["meeting-transcript"] = Meeting with
        {
            Local = true,
            Segments = BackAndForth,
            InterimSegment = new DiarizedSegment("interim", 1, "and send the checklist round", false, Now),
        },
        ["meeting-speaking"] = Meeting with
        {
            Segments = Conversation,
            SpeakerNames = new Dictionary<int, string> { [1] = "Priya" },
            HeardQuestion = new HeardQuestion(1, "When does the landing page go live?"),
            AnswerAloud = true,
        },
    };

    /// <summary>Spoken answers read through a voice that plays nothing.</summary>
    public static MeetingSpokenAnswers SpokenAnswers { get; } = new MeetingSpokenAnswers(
        new ReadAloudController(new ScriptedVoice(), new ScriptedVoice(), new InMemoryUserSettings(), () => false),
        NoMeetingAudioDuck.Instance,
        () => true,
        _ => { },
        null,
        null);
}

/// <summary>A voice and playback that produce a short silent clip and never play anything.</summary>
public sealed class ScriptedVoice : ITtsClient, IAudioPlayback, IDisposable
{
    /// <summary>
    /// Adding or removing a handler does nothing, so Finished and Failed are never raised.
    /// </summary>
    public event Action Finished { add { } remove { } }

    public event Action<Exception> Failed { add { } remove { } }

    public TimeSpan Position => TimeSpan.Zero;

    public TimeSpan? Duration => null;

    public Task<AudioClip> SpeakAsync(string text, string voice, int? sampleRate = null, SpeakTuning? tuning = null, CancellationToken ct = default)
    {
        // 320 zero bytes of 16-bit PCM at 16000 Hz is 160 samples, which is 10 ms of silence.
        return Task.FromResult(new AudioClip(new byte[320], AudioEncoding.Pcm16, 16000));
    }

    public Task<AudioClip> HoldMusicSampleAsync(string track, CancellationToken ct = default)
    {
        // Hold music isn't available from this voice; asking for it throws.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Play, Pause, Resume and Stop are all no-ops, which is why Position stays zero and Duration
    /// null.
    /// </summary>
    public void Play(AudioClip clip)
    {
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

    public void Stop()
    {
    }

    public void Dispose()
    {
    }
}

/// <summary>A note-taking session whose state is whatever the screen prepares for it.</summary>
public sealed class ScriptedNotetakeSession : INotetakeSession, IAsyncDisposable
{
    /// <summary>
    /// Starts in the initial state until a screen prepares another.
    /// </summary>
    private NotetakeState _state = NotetakeState.Initial;

    public event Action<NotetakeState>? Changed;

    public NotetakeState State => _state;

    /// <summary>
    /// Replaces the state silently; listeners see it only on StartAsync or a later Continue or
    /// SetPaused.
    /// </summary>
    public void Prepare(NotetakeState state)
    {
        _state = state;
    }

    public void Continue(Func<NotetakeState, NotetakeState> next)
    {
        // Stores the derived state first, then raises Changed with that same value.
        Changed?.Invoke(_state = next(_state));
    }

    public Task<bool> StartAsync(string? sessionId = null, CancellationToken ct = default)
    {
        // Starting replays the prepared state to listeners and reports success without connecting
        // anything.
        Changed?.Invoke(_state);
        return Task.FromResult(true);
    }

    /// <summary>
    /// Stopping, suspending, renaming, asking the agent, ending the conversation and refreshing
    /// notes all leave the state untouched.
    /// </summary>
    public void Stop(bool finalize)
    {
    }

    public Task StopAndDrainAsync(bool finalize)
    {
        return Task.CompletedTask;
    }

    public void SetPaused(bool paused)
    {
        // Changes only the Paused flag and notifies listeners.
        Changed?.Invoke(_state = _state with { Paused = paused });
    }

    public void SetSuspended(bool suspended)
    {
    }

    public void Rename(int index, string name)
    {
    }

    public void AskAgent(string text)
    {
    }

    public void EndConversation()
    {
    }

    public void RefreshNotes()
    {
    }

    public ValueTask DisposeAsync()
    {
        return ValueTask.CompletedTask;
    }
}

/// <summary>A call session whose snapshot is whatever the screen shows it; it sends nothing.</summary>
public sealed class ScriptedCallSession : ICallSession, IAsyncDisposable
{
    /// <summary>
    /// Begins idle; only Show and the mutators that call it change the snapshot.
    /// </summary>
    private CallSnapshot _current = CallSnapshot.Idle;

    public event Action<CallSnapshot>? Changed;

    public CallSnapshot Current => _current;

    /// <summary>
    /// The interface's ticket forms and drafts forward to the public properties below.
    /// </summary>
    TicketFormStore ICallSession.TicketForms => TicketForms;

    CallDrafts ICallSession.Drafts => Drafts;

    public bool CanSendPhoto => true;

    /// <summary>
    /// Ticket forms go to a transport that discards submits and cancels.
    /// </summary>
    public TicketFormStore TicketForms { get; } = new TicketFormStore(new NoTransport(), null);

    /// <summary>
    /// Drafts are built with a callback that ignores its argument.
    /// </summary>
    public CallDrafts Drafts { get; } = new CallDrafts(_ => { }, null, null);

    /// <summary>
    /// Three fixed language pairs offered as recent translations.
    /// </summary>
    public IReadOnlyList<TranslateLanguagePair> RecentTranslationPairs { get; } =
    [
        new TranslateLanguagePair("en", "es"),
        new TranslateLanguagePair("en", "ja"),
        new TranslateLanguagePair("fr", "en"),
    ];

    /// <summary>
    /// Every change goes through here: the snapshot is replaced first, then listeners get it.
    /// </summary>
    public void Show(CallSnapshot snapshot)
    {
        _current = snapshot;
        Changed?.Invoke(snapshot);
    }

    public Task StartAsync(CancellationToken ct = default)
    {
        return Task.CompletedTask;
    }

    public Task StopAsync()
    {
        // Marks the call ended and clears the connected, listening and agent-speaking flags,
        // keeping the rest of the snapshot.
        Show(_current with
        {
            Phase = CallPhase.Ended,
            IsConnected = false,
            IsListening = false,
            IsAgentSpeaking = false,
        });
        return Task.CompletedTask;
    }

    public void SetMuted(bool muted)
    {
        Show(_current with { IsMuted = muted });
    }

    public void SetTranslationLanguages(TranslateLanguagePair languages)
    {
        Show(_current with { Translation = languages });
    }

    /// <summary>
    /// Output muting, text, interrupts and MCP decisions have no effect on the snapshot.
    /// </summary>
    public void SetOutputMuted(bool muted)
    {
    }

    public void SendText(string text)
    {
    }

    public void Interrupt()
    {
    }

    public void DecideMcpAction(string actionId, bool approve)
    {
    }

    public ValueTask DisposeAsync()
    {
        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Drops every submit and cancel.
    /// </summary>
    private sealed class NoTransport : ITicketFormTransport
    {
        public void Submit(string formId, string title, string description, string destination, string destinationId)
        {
        }

        public void Cancel(string formId)
        {
        }
    }
}

/// <summary>Puts up a mode's demo quick start with a fixed readiness on this PC.</summary>
public static class DemoFrontScreens
{
    public const string Kind = "demo-front";

    /// <summary>
    /// The state that also opens the Studio's demo settings page.
    /// </summary>
    private const string Settings = "settings";

    /// <summary>
    /// The pages from the last successful Show, so Hide can take the quick start down without being
    /// handed them.
    /// </summary>
    private static ShellPages? posed;

    /// <summary>Shows the demo quick start for the asked-for state, or returns why it can't.</summary>
    public static string? Show(string state, ShellViewModel shell, ShellPages pages)
    {
        if (state == null || !States.TryGetValue(state, out var demo))
        {
            return $"unknown demo-front state '{state}' ({string.Join(", ", States.Keys)})";
        }
        // Each state names a tour context, and a name ModeTourScreens doesn't know gives the same
        // unknown-state message.
        var context = ModeTourScreens.For(demo.Tour);
        if (context == null)
        {
            return $"unknown demo-front state '{state}' ({string.Join(", ", States.Keys)})";
        }
        CallScreens.StepSignInAside(shell);
        // A false result means the pages couldn't show the quick start, and the pose stops before
        // anything is recorded.
        if (!pages.ShowDemoFrontForScreens(demo.OnThisPc, context))
        {
            return "demo mode can't start here: the Studio window is off (CORTEX_STUDIO_WINDOW=0)";
        }
        // Recorded only after the quick start is up.
        posed = pages;
        // The settings state also opens the Studio's Settings page.
        if (state == Settings)
        {
            shell.Studio?.Open(StudioPage.DemoSettings);
        }
        return null;
    }

    /// <summary>Hides a mode's demo quick start.</summary>
    public static void Hide()
    {
        // With nothing posed this does nothing; clearing the field keeps a second Hide harmless.
        posed?.HideDemoFrontForScreens();
        posed = null;
    }

    /// <summary>
    /// The baseline readiness; the other states change only the fields named in their with
    /// expressions.
    /// </summary>
    private static readonly DemoOnThisPc Ready =
        new DemoOnThisPc(DemoCallsGo.Local, true, true, true, "Qwen3 1.7B", null, null);

    private static readonly IReadOnlyDictionary<string, (DemoOnThisPc OnThisPc, string Tour)> States =
        new Dictionary<string, (DemoOnThisPc OnThisPc, string Tour)>(StringComparer.Ordinal)
        {
            // Ready and settings share the local tour; checking sets both answer fields to null
            // and FluxOnNpu to false, while not-ready sets all three false with the none tour.
            ["ready"] = (Ready, "local"),
            ["checking"] = (Ready with { SpeechAnswers = null, VoiceAnswers = null, FluxOnNpu = false }, "checking"),
            ["not-ready"] = (Ready with { SpeechAnswers = false, VoiceAnswers = false, FluxOnNpu = false }, "none"),
            ["settings"] = (Ready, "local"),
        };
}

/// <summary>Stands a coding environment in for the Modes page — a connected coding agent or
/// offline coding — and puts the host's own back when hidden.</summary>
public static class ModesCodingScreens
{
    public const string Kind = "modes-coding";

    /// <summary>
    /// The host's environment, saved while standing in.
    /// </summary>
    private static Func<ModesEnvironment>? environmentBefore;

    /// <summary>
    /// The host's desktop control settings, saved while standing in.
    /// </summary>
    private static IDesktopControlSettings? settingsBefore;

    /// <summary>
    /// A separate flag, because the saved host values may themselves be null.
    /// </summary>
    private static bool standingIn;

    /// <summary>Shows the Modes page with the asked-for coding environment, or returns why it
    /// can't.</summary>
    public static string? Show(string state, ShellViewModel shell, ScriptedCallSession session)
    {
        Hide(shell);
        // Resets the call session to idle before the page is refreshed.
        session.Show(CallSnapshot.Idle);
        // Falls back to an environment of None when the shell has none.
        Func<ModesEnvironment> host = shell.ModesEnvironment ?? (() => ModesEnvironment.None);
        // The lambdas call host() on each read, so the host's current environment shows through
        // with only the coding fields overlaid.
        Func<ModesEnvironment>? environment = state switch
        {
            "online" => () => host() with
            {
                CodingAgentConnected = true,
                CodingAgentNames = [LocalMcpProjectAgents.Name(LocalMcpProjectAgent.ClaudeCode)],
            },
            "offline" => () => host() with { CodingOffline = true, OfflineModelReady = true },
            _ => null,
        };
        // An unknown state returns before anything is saved or replaced, leaving the host's values
        // in place.
        if (environment == null)
        {
            return "unknown modes-coding state '" + state + "' (online, offline)";
        }
        // Saved before they are replaced, so Hide can put back exactly these values.
        environmentBefore = shell.ModesEnvironment;
        settingsBefore = shell.DesktopControlSettings;
        standingIn = true;
        shell.ModesEnvironment = environment;
        // Desktop control is on in both states; work offline is on only for the offline state.
        shell.DesktopControlSettings = new InMemoryDesktopControlSettings
        {
            DesktopControlEnabled = true,
            WorkOffline = state == "offline",
        };
        CallScreens.StepSignInAside(shell);
        // Refreshes the Modes page so it reads the new environment and settings.
        RefreshPage(shell);
        return null;
    }

    /// <summary>Puts the host's environment and settings back. Safe when nothing stands in.</summary>
    public static void Hide(ShellViewModel shell)
    {
        if (!standingIn)
        {
            return;
        }
        // Puts back the saved values as they were, null included.
        shell.ModesEnvironment = environmentBefore;
        shell.DesktopControlSettings = settingsBefore;
        environmentBefore = null;
        settingsBefore = null;
        standingIn = false;
        RefreshPage(shell);
    }

    /// <summary>
    /// Looks up the "modes" page; if Personalize is null or the page isn't a ModesViewModel,
    /// nothing is refreshed.
    /// </summary>
    private static void RefreshPage(ShellViewModel shell)
    {
        (shell.Personalize?.PageFor("modes") as ModesViewModel)?.Refresh();
    }
}

/// <summary>The fixed contexts a mode's tour is posed with.</summary>
public static class ModeTourScreens
{
    public const string Kind = "mode-tours";

    /// <summary>The context for a state, or null when the state is unknown.</summary>
    public static ModeTourContext? For(string? state)
    {
        // Null and unknown names both give null, which DemoFrontScreens turns into its
        // unknown-state message.
        if (state == null || !States.TryGetValue(state, out var context))
        {
            return null;
        }
        return context;
    }

    /// <summary>
    /// Lists the accepted state names for the caller's error message.
    /// </summary>
    public static string Unknown(string? state)
    {
        return $"unknown mode-tours state '{state}' ({string.Join(", ", States.Keys)})";
    }

    /// <summary>
    /// The base context: desktop control and talk on this PC are on, and each state changes only
    /// the two readiness fields.
    /// </summary>
    private static readonly ModeTourContext Nothing = new ModeTourContext(true, true, false, false)
    {
        DesktopControlOn = true,
        TalkOnThisPc = true,
    };

    /// <summary>
    /// checking sets both readiness fields to null; speech-down sets only TalkAgentReady,
    /// runtime-down only LocalSpeechAnswers, and local sets both true.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, ModeTourContext> States = new Dictionary<string, ModeTourContext>(StringComparer.Ordinal)
    {
        ["checking"] = Nothing with { LocalSpeechAnswers = null, TalkAgentReady = null },
        ["none"] = Nothing,
        ["speech-down"] = Nothing with { TalkAgentReady = true },
        ["runtime-down"] = Nothing with { LocalSpeechAnswers = true },
        ["local"] = Nothing with { LocalSpeechAnswers = true, TalkAgentReady = true },
    };
}
