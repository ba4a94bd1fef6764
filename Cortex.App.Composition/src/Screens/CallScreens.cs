/*
 * Sets the call host up in named call states so a still can be taken of each. ShowAsync looks up a
 * state's factory in States and clears whatever the previous state left open. It pushes an idle
 * snapshot, then the state's snapshot, into the ScriptedCallSession, presents the call and applies
 * the few UI changes a snapshot cannot carry. Some factories also seed the session's drafts or
 * ticket forms before returning. HideAsync undoes ShowAsync and the other screen families, and
 * puts back the sign-in screen if StepSignInAside hid it. The three static fields carry these
 * temporary changes from one call to the next.
 */
using System.Globalization;
using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.TicketForm;
using Cortex.Core.Screens;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Wire.Desktop;
using Cortex.Wire.Voice;
using CallPhase = Cortex.App.ViewModels.CallPhase;
using TranscriptEntry = Cortex.App.ViewModels.TranscriptEntry;

namespace Cortex.App.Screens;

/// <summary>
/// Drives the call host into each of the named call states, so a still can be taken of each.
/// </summary>
public static class CallScreens
{
    /// <summary>
    /// Public tag for this family of screens. Nothing in this class reads it.
    /// </summary>
    public const string Kind = "call-state";

    /// <summary>
    /// A fixed deadline a century past the Unix epoch for the approval cards built below, so their
    /// expiry does not depend on the clock.
    /// </summary>
    private static readonly DateTimeOffset Expiry = DateTimeOffset.UnixEpoch.AddYears(100);

    /// <summary>
    /// Shared transcript that many states slice with ranges. [..2] is the first user and agent
    /// pair, [..3] adds the weather card, and the whole array adds the second exchange and its job
    /// card. Slicing an array with a range gives a new array, so a slice never aliases this one.
    /// </summary>
    private static readonly TranscriptEntry[] Conversation =
    [
        User("u1", "What's the weather like in Brooklyn this afternoon?"),
        Agent("a1", "It's 68 and clear in Brooklyn, with a light breeze off the water. No jacket needed."),
        new TranscriptEntry("w1", TranscriptRole.Agent, TranscriptKind.WeatherCard, "Weather in Brooklyn", null, null, null,
            new WeatherCard
            {
                Location = "Brooklyn, NY",
                Temperature = "68",
                Unit = "Fahrenheit",
                Weather = "Clear",
                Precipitation = "0%",
                Humidity = "52%",
                Wind = "8 mph",
                Forecast =
                [
                    new WeatherDay { Day = "Thursday", Weather = "Sunny", High = "71", Low = "58" },
                    new WeatherDay { Day = "Friday", Weather = "Cloudy", High = "66", Low = "55" },
                    new WeatherDay { Day = "Saturday", Weather = "Rain", High = "61", Low = "52" },
                ],
            }, null),
        User("u2", "Great. Can you find me a budget espresso machine?"),
        Agent("a2", "Done. I found three under $200 and put the short list in your inbox."),
        new TranscriptEntry("j1", TranscriptRole.Agent, TranscriptKind.JobCard, "Research: budget espresso machines", null, null, null,
            new JobCardRef("job-1", "Research: budget espresso machines", "done", "Three picks under $200: the Breville Bambino, the De'Longhi Stilosa and the Gaggia Espresso."), null),
    ];

    /// <summary>
    /// Registered with the session by the "ticket-form" state. That state's transcript entry refers
    /// to it by Title and Id, so the entry and the registered form always match.
    /// </summary>
    private static readonly TicketFormCard TicketForm = new()
    {
        Id = "form-1",
        Tracker = "linear",
        TrackerLabel = "Linear",
        Endpoint = "linear",
        DestinationKind = "team",
        Title = "Checkout times out after 30 seconds",
        Description =
            "Paying with a saved card spins for 30 seconds and then fails with a timeout.",
        Destination = "Payments",
        DestinationDefaultId = "team-1",
        Destinations = [new TicketDestination { Id = "team-1", Name = "Payments", Key = "PAY", Kind = "team" }],
    };

    /// <summary>The call states, by name.</summary>
    private static readonly IReadOnlyDictionary<string, Func<ScriptedCallSession, CallSnapshot>>
        States = new Dictionary<string, Func<ScriptedCallSession, CallSnapshot>>(StringComparer.Ordinal)
        {
            ["connecting"] = _ => CallSnapshot.Idle with { Phase = CallPhase.Connecting },
            ["listening"] = _ => Live with { Desktop = new DesktopPresence(true, "This PC") },
            ["offline"] = _ => Live with { IsLocal = true, Transcript = Conversation[..2] },
            ["thinking"] = _ => Live with { Transcript = [User("u1", "What's on my calendar this afternoon?")], AwaitingReply = true },
            ["speaking"] = _ => Live with { IsListening = false, IsAgentSpeaking = true, Transcript = [User("u1", "Do I need a jacket today?")], StreamingAgentText = "It's 68 degrees and clear in Brooklyn, so no jacket needed today." },
            ["transcript"] = _ => Live with { Transcript = Conversation, InterimUserText = "And what about tomorrow" },
            ["weather"] = _ => Live with { Transcript = Conversation[..3] },
            ["result-link"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "Write up the launch checklist in Notion."),
                    Agent("a1", "Done. It's in your Launches page, with the owners and dates from this morning."),
                    new TranscriptEntry("l1", TranscriptRole.Agent, TranscriptKind.ResultLink, "Launch checklist", null, null, null,
                        ResultLinkRef.Of("https://www.notion.so/acme/Launch-checklist-8f2c", "Launch checklist", "Notion"), null),
                ],
            },
            ["jump-to-latest"] = _ => Live with { Transcript = Conversation },
            ["muted"] = _ => Live with { IsMuted = true, Transcript = Conversation[..2] },
            ["mic-silent"] = _ => Live with { Transcript = Conversation[..2], Notice = "No sound detected from USB-C Audio Adapter.", IslandNotice = "No sound detected", NoticeAboutMic = true },
            ["sound-off"] = _ => Live with { Transcript = Conversation[..2] },
            ["composing"] = _ => Live with { Transcript = Conversation[..2] },
            ["talk-runs"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "What's on my calendar this afternoon?") with { At = TimeSpan.FromSeconds(4) },
                    User("u2", "And is anything moving tomorrow?") with { At = TimeSpan.FromSeconds(9), ContinuesRun = true },
                    Agent("a1", "Two meetings today: the design review at two and a call with Priya at four.") with { At = TimeSpan.FromSeconds(12) },
                    Agent("a2", "Tomorrow's standup moved to ten.") with { At = TimeSpan.FromSeconds(15), ContinuesRun = true },
                ],
                InterimUserText = "Move the call with Priya",
            },
            ["playing"] = _ => Live with { IsListening = false, IsPlayingClip = true, Transcript = [User("u1", "Play the clip from this morning's standup."), Agent("a1", "Here it is.")] },
            ["desktop-mode"] = _ =>
            {
                // Live builds a new snapshot on each read, so these plain property assignments
                // change only this copy and never another state's.
                var live = Live with { };
                live.DesktopModeOn = true;
                live.DesktopModeMachine = "This PC";
                live.DesktopModeHere = true;
                // The with copy keeps the three desktop-mode values set above and only adds the
                // transcript with an acting desktop task.
                return live with
                {
                    Transcript =
                    [
                        User("u1", "Post the standup notes in the team channel on Slack."),
                        Agent("a1", "I'll do that on this PC. Here's the plan."),
                        new TranscriptEntry("t1", TranscriptRole.Agent, TranscriptKind.DesktopTask, "Post the standup notes in #team", null, null, null,
                        new DesktopTaskFrame
                        {
                            CallId = "task-1",
                            Phase = DesktopTaskPhase.Acting,
                            Goal = "Post the standup notes in #team",
                            PlanSteps =
                            [
                                "Open Slack",
                                "Go to #team",
                                "Paste the notes from Notes and send",
                            ],
                        }, null),
                    ],
                };
            },
            ["desktop-long-answer"] = _ =>
            {
                // Same pattern as "desktop-mode": a fresh copy with desktop mode on, then a
                // transcript whose task has reached the Done phase after a long agent answer.
                var live = Live with { };
                live.DesktopModeOn = true;
                live.DesktopModeMachine = "This PC";
                live.DesktopModeHere = true;
                return live with
                {
                    Transcript =
                    [
                        User("u1", "What did the team decide about the launch date in yesterday's planning thread?"),
                        Agent("a1", "The team agreed to move the launch from the 14th to the 21st. Priya said the payments migration needs one more week of testing, and Marcus confirmed support can staff the new date. Design will ship the updated onboarding screens on the 18th, and marketing is moving the announcement email to the morning of the 21st. The one open question is whether the beta group gets access two days early."),
                        new TranscriptEntry("t1", TranscriptRole.Agent, TranscriptKind.DesktopTask, "Summarize the planning thread in Slack", null, null, null,
                        new DesktopTaskFrame
                        {
                            CallId = "task-2",
                            Phase = DesktopTaskPhase.Done,
                            Goal = "Summarize the planning thread in Slack",
                            PlanSteps =
                            [
                                "Open Slack",
                                "Go to #launch-planning",
                                "Read yesterday's thread",
                            ],
                        }, null),
                    ],
                };
            },
            ["coding-mode"] = _ => Live with
            {
                CodingMode = new CodingMode(CodingLayer.Claude, 0, false),
                Transcript =
                [
                    User("u1", "Add a dark mode toggle to the settings page."),
                    Agent("a1", "Claude Code is on it in the web project."),
                ],
                McpApprovals =
                [
                    new McpActionApprovalCard(new McpActionApproval(
                        "act-2", "Claude Code", "run_command", "{\n  \"command\": \"npm test\"\n}", Expiry,
                        "Run the tests", false), McpActionApprovalPhase.Pending),
                ],
            },
            ["coding-mode-start"] = _ => Live with { CodingMode = new CodingMode(CodingLayer.Claude, 0, false) },
            ["dictation"] = _ => Live with
            {
                CaptureLine = CaptureText.Line(new CaptureIndicator("slack", false, null)),
                Transcript =
                [
                    User("u1", "Start dictating into Slack."),
                    Agent("a1", "Go ahead, I'm typing what you say."),
                ],
            },
            ["job"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "Find me a budget espresso machine."),
                    Agent("a1", "I'm on it. I'll send you the short list."),
                    new TranscriptEntry("j1", TranscriptRole.Agent, TranscriptKind.JobCard,
                        "Research: budget espresso machines", null, null, null,
                        new JobCardRef("job-1", "Research: budget espresso machines", "waiting_approval", null), null),
                ],
            },
            // The island's inline MCP approval: the assistant acting on the caller's behalf
            // with a connected tool, waiting on their OK.
            ["approval"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "File a bug for the login crash in Linear."),
                    Agent("a1", "I need your OK before I create it."),
                ],
                McpApprovals =
                [
                    new McpActionApprovalCard(new McpActionApproval(
                        "act-1", "Linear", "create_issue",
                        "{\n  \"title\": \"Login crashes on the second attempt\",\n  \"team\": \"Mobile\",\n  \"priority\": 2\n}",
                        Expiry, "Create an issue", true), McpActionApprovalPhase.Pending),
                ],
            },
            // The create-a-ticket card: slipped into a call where the caller asked for it.
            ["ticket-form"] = session =>
            {
                // The form is registered before the snapshot is returned, so it is already in the
                // session when the entry that names TicketForm.Id is shown. This runs again each
                // time the state is shown.
                session.TicketForms.Register(TicketForm);
                return Live with
                {
                    Transcript =
                    [
                        User("u1", "Open a ticket for the checkout timeout."),
                        Agent("a1", "Here's a draft. Check it and create it when it looks right."),
                        new TranscriptEntry("f1", TranscriptRole.Agent, TranscriptKind.TicketFormCard,
                            TicketForm.Title, null, TicketForm.Id, null, null, null),
                    ],
                };
            },
            // The draft cards, each one's form slipped into the island the way the ticket form
            // above is: a move, a cancellation and an email reply.
            ["calendar-draft"] = session => IslandCard(session, "Move my design review to tomorrow at 4.", new CalendarDraftFrame { Draft = CalendarMove() }),
            ["calendar-delete"] = session => IslandCard(session, "Delete lunch with Sam.", new CalendarDraftFrame { Draft = CalendarMove() with { Action = "delete", Title = "Lunch with Sam", Was = null, Location = "Tartine" } }),
            ["email-draft"] = session => IslandCard(session, "Reply to Sarah that the invoice is paid, and copy Bob.", new EmailDraftFrame { Draft = EmailReply() }),
            ["calendar-typed"] = session =>
            {
                // Drives the session's calendar draft through a scripted sequence, in order:
                // receive a new draft, edit its title and location, type a time, read it back,
                // then take an update.
                var calendar = session.Drafts.Calendar;
                calendar.Receive(CalendarNew());
                calendar.Edit(fields => fields with { Title = "Coffee with Priya", Location = "Blue Bottle, Hayes Valley" });
                calendar.TypeWhen("2pm");
                calendar.ReadWhen();
                // The update carries Revision 2, one above CalendarNew's 1. At(21) and At(21.5)
                // give 21:00:00Z and 21:30:00Z of the next UTC day.
                calendar.Update(CalendarNew() with { Revision = 2, Start = At(21), End = At(21.5) });
                return Live with
                {
                    Transcript =
                    [
                        User("u1", "Put coffee on my calendar for tomorrow morning."),
                        Agent("a1", "It's on your screen. Check it, then save it or say so."),
                    ],
                };
            },
            ["email-typed"] = session =>
            {
                // Receives the reply draft turned into a new email with no Cc and no original,
                // adds a Cc line, types a partial address into it and then calls Send with null.
                // The order matters: each step acts on the draft received first.
                var email = session.Drafts.Email;
                email.Receive(EmailReply() with { Kind = EmailDraftKind.New, Cc = [], Original = null, Subject = "Invoice 4471 is paid" });
                email.AddOn(Cortex.Core.Features.EmailDraft.EmailRecipientLine.Cc);
                email.TypeRecipient("priya@acme");
                email.Send(null);
                return Live with
                {
                    Transcript =
                    [
                        User("u1", "Email Sarah that the invoice is paid."),
                        Agent("a1", "It's on your screen. Check it, then send it or say so."),
                    ],
                };
            },
            ["email-speaking"] = session =>
            {
                // Pushes the draft straight into Drafts rather than through IslandCard, because
                // this state's snapshot has the agent speaking with no agent line in the
                // transcript yet.
                session.Drafts.Receive(new EmailDraftFrame { Draft = EmailReply() });
                return Live with
                {
                    IsListening = false,
                    IsAgentSpeaking = true,
                    Transcript = [User("u1", "Reply to Sarah that the invoice is paid, and copy Bob.")],
                    StreamingAgentText = "It's on your screen. Check it, then send it or say so.",
                };
            },
            ["inbox"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "Anything new in my inbox?"),
                    Agent("a1", "Three new. Sarah says the invoice went through."),
                    new TranscriptEntry("e1", TranscriptRole.Agent, TranscriptKind.EmailCard, "Inbox", null, null, null,
                        new EmailCard
                        {
                            Emails =
                            [
                                new EmailSummaryItem { Sender = "Sarah Lee <sarah@acme.com>", Subject = "Invoice 4471 paid", ReceivedAt = "2026-11-19T16:48:00Z" },
                                new EmailSummaryItem { Sender = "Bob Diaz <bob@acme.com>", Subject = "December purchase order", ReceivedAt = "2026-11-19T14:05:00Z" },
                                new EmailSummaryItem { Sender = "Priya Shah <priya@acme.com>", Subject = "Coffee tomorrow?", ReceivedAt = "2026-11-18T09:30:00Z" },
                            ],
                            Summary = "Sarah's invoice went through, and Bob needs the December order approved.",
                        }, null),
                ],
            },
            ["calendar-read"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "What's my day look like?"),
                    Agent("a1", "Three meetings, and the design review overlaps your one-on-one."),
                    new TranscriptEntry("c1", TranscriptRole.Agent, TranscriptKind.CalendarCard, "Your day", null, null, null, CalendarDay(), null),
                ],
            },
            ["modes-picker"] = _ => Live with { Transcript = Conversation[..2] },
            ["desktop-modes-picker"] = _ => Live with { DesktopModeOn = true, DesktopModeMachine = "This PC", DesktopModeHere = true, Transcript = Conversation[..2] },
            ["desktop-mode-hint"] = _ => Live with { DesktopModeOn = true, DesktopModeMachine = "This PC", DesktopModeHere = true, Transcript = Conversation[..2] },
            ["translate-hint"] = _ => Translating,
            ["translate"] = _ => Translating,
            ["translate-picker"] = _ => Translating,
            ["translate-intro"] = _ => Introduced,
            ["translate-intro-alone"] = _ => Introduced with { Transcript = [Introduced.Transcript[0]], CanRepeatTranslation = false },
            ["translate-picker-intro"] = _ => Introduced,
            ["translate-detecting"] = _ => Live with
            {
                Translation = new TranslateLanguagePair("en", "auto"),
                Transcript = [],
            },
            ["translate-captions"] = _ => Live with
            {
                Translation = new TranslateLanguagePair("en", "ar"),
                TranslationDetected = true,
                TranslationCaptions = new TranslateCaptions(["ar"], "أين محطة القطار؟", "Where is the train station?", "ar"),
                Transcript = [User("t1", "Where is the train station?") with
                {
                    Translation = new TranslateLine("t1", true, "English", "Where is the train station?", "Arabic", "أين محطة القطار؟", false, false),
                }],
            },
            ["translate-line-menu"] = _ => Translating,
            ["translate-captions-empty"] = _ => Live with
            {
                Translation = new TranslateLanguagePair("en", "ar"),
                TranslationCaptions = new TranslateCaptions(["ar"], null, null, null),
                Transcript = [],
            },
            ["error"] = _ => Live with
            {
                IsConnected = false,
                IsListening = false,
                ErrorMessage = "Lost the connection to the assistant. Check your internet and try again.",
                Transcript = Conversation[..2],
            },
            ["error-offline"] = _ => Live with
            {
                Phase = CallPhase.Ended,
                IsConnected = false,
                IsListening = false,
                ErrorMessage = "Couldn't connect to the assistant. Check your internet and try again.",
                Transcript = [],
            },
            ["reconnecting"] = _ => Live with
            {
                Phase = CallPhase.Reconnecting,
                IsReconnecting = true,
                IsListening = false,
                Transcript = Conversation[..2],
            },
            ["runtime-unreachable"] = _ => Live with
            {
                Phase = CallPhase.Ended,
                IsConnected = false,
                IsListening = false,
                IsLocal = true,
                ErrorMessage = "The voice runtime on this PC isn't running. Start it, then call again.",
                Transcript = [],
            },
            ["reconnect-failed"] = _ => Live with
            {
                Phase = CallPhase.Ended,
                IsConnected = false,
                IsListening = false,
                ErrorMessage = "Couldn't reconnect.",
                ReconnectFailed = true,
                Transcript = Conversation[..2],
            },
            ["ended"] = _ => Live with
            {
                Phase = CallPhase.Ended,
                IsConnected = false,
                IsListening = false,
                Transcript = Conversation[..2],
            },
            ["connect"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "Post the standup notes in #team on Slack."),
                    Agent("a1", "Slack isn't connected yet, so I've put up a card to connect it."),
                ],
            },
            ["connect-mcp"] = _ => Live with
            {
                Transcript =
                [
                    User("u1", "Use the Jira server I added."),
                    Agent("a1", "It needs your OK in Apps first."),
                ],
            },
            ["mic-off"] = _ => CallSnapshot.Idle with { Phase = CallPhase.Ended, MicDenied = true, ErrorMessage = "Couldn't open the microphone: The assistant can't hear you without microphone access. Turn it on in Settings, then come back to talk." },
            ["task-step"] = _ => Live with
            {
                DesktopModeOn = true,
                DesktopModeMachine = "This PC",
                DesktopModeHere = true,
                Transcript =
                [
                    User("u1", "Tell Dana I'm running ten minutes late."),
                    Agent("a1", "On it, in Messages."),
                    new TranscriptEntry("t1", TranscriptRole.Agent, TranscriptKind.DesktopTask, "Tell Dana I'm running late", null, null, null,
                        new DesktopTaskFrame
                        {
                            CallId = "task-3",
                            Phase = DesktopTaskPhase.AwaitingApproval,
                            Goal = "Tell Dana I'm running late",
                            Activity = "Send \"Running ten minutes late\" to Dana in Messages?",
                        }, null),
                ],
            },
        };

    /// <summary>
    /// Set only when StepSignInAside hid a visible sign-in screen, so HideAsync brings it back only
    /// in that case.
    /// </summary>
    private static bool _signInSetAside;
    /// <summary>
    /// The call's VoiceRuntimeOffer delegate, saved when "runtime-unreachable" replaces it and put
    /// back by the next other state. It may itself be null.
    /// </summary>
    private static Func<VoiceRuntimeCallOffer>? _runtimeOfferBefore;
    /// <summary>
    /// Guard so the original delegate is saved only once. Showing "runtime-unreachable" twice in a
    /// row would otherwise save the replacement over it.
    /// </summary>
    private static bool _runtimeStandsIn;

    /// <summary>
    /// The cast succeeds because States is built as a Dictionary, whose key collection implements
    /// IReadOnlyCollection&lt;string&gt;.
    /// </summary>
    public static IReadOnlyCollection<string> Names => (IReadOnlyCollection<string>)States.Keys;

    /// <summary>
    /// A fresh snapshot on each read: Idle moved to the Live phase, connected and listening. States
    /// override fields on top of it, and the with expression leaves Idle itself unchanged.
    /// </summary>
    private static CallSnapshot Live => CallSnapshot.Idle with { Phase = CallPhase.Live, IsConnected = true, IsListening = true };

    /// <summary>
    /// A plain text line from the caller, with every payload slot null.
    /// </summary>
    private static TranscriptEntry User(string id, string text) =>
        new(id, TranscriptRole.User, TranscriptKind.Text, text, null, null, null, null, null);

    /// <summary>
    /// A plain text line from the agent, built the same way as User.
    /// </summary>
    private static TranscriptEntry Agent(string id, string text) =>
        new(id, TranscriptRole.Agent, TranscriptKind.Text, text, null, null, null, null, null);

    /// <summary>
    /// Builds a running coding session and replays three trace lines into it, so the coding-mode
    /// preview has a plan and an edit to show.
    /// </summary>
    private static CodingSession CodingSession()
    {
        var session = new CodingSession
        {
            Id = "session-1",
            Folder = @"C:\src\web",
            Prompt = "Add a dark mode toggle to the settings page",
            StartedAt = DateTimeOffset.UnixEpoch,
            Status = CodingSessionStatus.Running,
            ServerLabel = "Claude Code",
        };
        session.Trace.Apply("{\"type\":\"assistant\",\"message\":{\"content\":[{\"type\":\"tool_use\",\"id\":\"p1\",\"name\":\"TodoWrite\",\"input\":{\"todos\":[{\"content\":\"Find the settings page\",\"status\":\"completed\"},{\"content\":\"Add the toggle and its setting\",\"status\":\"in_progress\"},{\"content\":\"Run the tests\",\"status\":\"pending\"}]}}]}}");
        // An assistant tool_use line with id "e1" that edits a file by inserting one line after
        // another.
        session.Trace.Apply("{\"type\":\"assistant\",\"message\":{\"content\":[{\"type\":\"tool_use\",\"id\":\"e1\",\"name\":\"Edit\",\"input\":{\"file_path\":\"C:\\\\src\\\\web\\\\settings\\\\page.tsx\",\"old_string\":\"<Notifications />\",\"new_string\":\"<Notifications />\\n<DarkModeToggle />\"}}]}}");
        // A user tool_result line answering tool_use_id "e1". It must come after the edit it
        // answers.
        session.Trace.Apply("{\"type\":\"user\",\"message\":{\"content\":[{\"type\":\"tool_result\",\"tool_use_id\":\"e1\",\"content\":\"ok\"}]}}");
        return session;
    }

    /// <summary>
    /// Translation state with an English and Spanish pair. It has a caller line, an agent line in
    /// Spanish, and a caller line cut off mid-sentence. The third line has no translated text and
    /// passes true in the slot after it.
    /// </summary>
    private static CallSnapshot Translating => Live with
    {
        Translation = new TranslateLanguagePair("en", "es"),
        CanRepeatTranslation = true,
        Transcript =
        [
            User("t1", "Where is the train station?") with
            {
                Translation = new TranslateLine("t1", true, "English", "Where is the train station?", "Spanish", "¿Dónde está la estación de tren?", false, false),
            },
            Agent("t2", "Está a dos cuadras, a la izquierda.") with
            {
                Translation = new TranslateLine("t2", false, "Spanish", "Está a dos cuadras, a la izquierda.", "English", "It's two blocks away, on the left.", false, false),
            },
            User("t3", "Thank you so") with
            {
                Translation = new TranslateLine("t3", true, "English", "Thank you so", null, null, true, false),
            },
        ],
    };

    /// <summary>
    /// Translation state that opens with the assistant's own introduction, flagged IsCortex,
    /// followed by a Spanish speaker's question. "translate-intro-alone" keeps only that first line
    /// and turns off repeating.
    /// </summary>
    private static CallSnapshot Introduced => Live with
    {
        Translation = new TranslateLanguagePair("en", "es"),
        CanRepeatTranslation = true,
        Transcript =
        [
            Agent("intro-1", "Hola, soy Cortex, un intérprete. Por favor, hablen de uno en uno y yo traduciré.") with
            {
                Translation = new TranslateLine("intro-1", false, "Assistant", "Hola, soy Cortex, un intérprete. Por favor, hablen de uno en uno y yo traduciré.", "English", "Hi, I'm Cortex, an interpreter. Please speak one at a time, and I'll translate.", false, false) { IsCortex = true },
            },
            Agent("t1", "Hola, ¿dónde está la estación de tren?") with
            {
                Translation = new TranslateLine("t1", false, "Spanish", "Hola, ¿dónde está la estación de tren?", "English", "Hi, where is the train station?", false, false),
            },
        ],
    };

    /// <summary>
    /// Exact, case-sensitive lookup, because States uses StringComparer.Ordinal.
    /// </summary>
    public static bool Has(string state) => States.ContainsKey(state);

    /// <summary>
    /// Seeds the session's drafts with the given frame before returning. The returned transcript
    /// holds the caller's request and the same agent reply for every card.
    /// </summary>
    private static CallSnapshot IslandCard(ScriptedCallSession session, string asked, ServerFrame draft)
    {
        session.Drafts.Receive(draft);
        return Live with
        {
            Transcript =
            [
                User("u1", asked),
                Agent("a1", "It's on your screen. Check it, then save it or say so."),
            ],
        };
    }

    /// <summary>
    /// A new calendar event at revision 1: "Coffee" from 16:00 to 16:30 UTC on the day after the
    /// clock's current UTC date.
    /// </summary>
    private static CalendarDraft CalendarNew() => new()
    {
        Id = "cal-2",
        Action = "create",
        Revision = 1,
        Title = "Coffee",
        Start = At(16),
        End = At(16.5),
    };

    /// <summary>
    /// Turns an hour offset into an ISO-style UTC string anchored on tomorrow. Negative offsets
    /// fall back into today. For example, At(16.5) gives tomorrow at 16:30:00Z, and At(-8) gives
    /// today at 16:00:00Z.
    /// </summary>
    private static string At(double hours)
    {
        // Uses the shared still clock rather than the system clock, and Date drops the time of day
        // so hours count from midnight UTC.
        var day = ScreensStill.Clock.GetUtcNow().Date;
        day = day.AddDays(1);
        day = day.AddHours(hours);
        // The trailing Z is not a format specifier and is copied as a literal. The invariant
        // culture keeps the digits and separators fixed.
        return day.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A move draft from today 16:00 to 17:00 UTC (Was, via At(-8) and At(-7)) to tomorrow 16:00 to
    /// 17:00, with six guests and a meeting link flag. "calendar-delete" reuses it with the action
    /// set to delete and Was cleared.
    /// </summary>
    private static CalendarDraft CalendarMove() => new()
    {
        Id = "cal-1",
        Action = "move",
        Revision = 1,
        Title = "Design review",
        Start = At(16),
        End = At(17),
        Guests = 6,
        Meet = true,
        Was = new CalendarDraftSpan { Start = At(-8), End = At(-7) },
    };

    /// <summary>
    /// A reply draft at revision 1 with one To address, one Cc address and the original message's
    /// subject and sender. "email-typed" overrides Kind, Cc, Original and Subject to make it a new
    /// email.
    /// </summary>
    private static Cortex.Wire.Voice.EmailDraft EmailReply() => new()
    {
        Id = "email-1",
        Kind = EmailDraftKind.Reply,
        Revision = 1,
        To = [new EmailDraftAddress { Name = "Sarah Lee", Address = "sarah@acme.com" }],
        Cc = [new EmailDraftAddress { Name = "Bob Diaz", Address = "bob@acme.com" }],
        Subject = "Re: Invoice 4471",
        Body = "Hi Sarah,\n\nThe invoice is paid; the transfer went out this morning, so it should reach your account by Friday. I have attached the remittance advice in case your finance team needs it for their records.\n\nThanks,\nAlex\n\nP.S. The new purchase order for December is on its way from procurement.",
        Original = new EmailDraftOriginal { Subject = "Invoice 4471", From = "Sarah Lee" },
    };

    /// <summary>
    /// A day-view calendar card for today's UTC date with three events.
    /// </summary>
    private static CalendarCard CalendarDay()
    {
        // Unlike the class-level At, this anchors on today and adds no day.
        var today = ScreensStill.Clock.GetUtcNow().Date;

        // This local At shadows the class method, so the event times below fall on today. For
        // example, At(17.25) gives 17:15:00Z and At(21.6) gives 21:36:00Z.
        string At(double hours) =>
            today.AddHours(hours).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

        // The second event, 21:00 to 22:00, overlaps the third, 21:36 to 22:00. This is the clash
        // the agent line in "calendar-read" speaks of.
        return new CalendarCard
        {
            Id = "read-1",
            State = "ready",
            Kind = "day",
            From = today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            Events =
            [
                new CalendarCardEvent { Title = "Standup", Start = At(17), End = At(17.25), MeetLink = "https://meet.google.com/abc-defg-hij" },
                new CalendarCardEvent { Title = "Design review", Start = At(21), End = At(22), Guests = 6 },
                new CalendarCardEvent { Title = "Jordan / Casey", Start = At(21.6), End = At(22), MeetLink = "https://meet.google.com/xyz-abcd-efg" },
            ],
        };
    }

    /// <summary>
    /// True only for "jump-to-latest", by exact string comparison.
    /// </summary>
    public static bool ReadsBack(string state) => state == "jump-to-latest";

    /// <summary>
    /// Returns null when the state was shown, or an error message naming the known states when it
    /// is unknown. Callers read a non-null result as failure.
    /// </summary>
    public static async Task<string?> ShowAsync(string state, ShellViewModel shell, ScriptedCallSession session)
    {
        // Null is checked first because a Dictionary lookup throws on a null key.
        if (state is null || !States.TryGetValue(state, out var make))
        {
            // Lists every registered name so the caller can see the valid choices.
            return $"unknown call state '{state}' ({string.Join(", ", States.Keys)})";
        }

        // Everything from here to the first Show clears what an earlier state may have left
        // behind, because states are shown one after another on the same shell.
        var call = shell.Call;
        StepSignInAside(shell);
        // Reports the network as down only for "error-offline". Every other state reports it as
        // up, which undoes an earlier offline state.
        call.OfflineNudge?.NetworkChanged(state != "error-offline");
        // Replaces the runtime offer only for "runtime-unreachable". Any other state restores the
        // saved delegate.
        StandInRuntime(call, state == "runtime-unreachable");
        // Leaves compose mode if a previous "composing" state left it on, so typing does not carry
        // into this state.
        if (call.IsComposing)
        {
            call.DoneTypingCommand.Execute(null);
        }
        // Closes the line menu and both pickers. The states that need them reopen them after the
        // call is presented.
        call.TranslateLineMenuShown = null;
        call.TranslatePicker.IsOpen = false;
        call.ModesPicker.IsOpen = false;
        ModesScreens.Hide(shell);
        OfflineScreens.Hide(shell);
        // States whose names end in "-hint" get ModeTips.Hint. All others get a function that
        // returns null for every mode.
        call.TakeModeHint = state.EndsWith("-hint", StringComparison.Ordinal)
            ? (Func<CortexMode, string>)ModeTips.Hint
            : _ => null;

        // Showing Idle and clearing the drafts first means the factory starts from an empty
        // session, so drafts it seeds are the only ones present.
        session.Show(CallSnapshot.Idle);
        session.Drafts.Clear();
        // Gives up the thread once after the reset, before the new state is built and shown.
        await Task.Yield();

        // Runs after the drafts are cleared, because factories such as IslandCard and
        // "calendar-typed" write into them.
        var snapshot = make(session);
        // A state that is not active and carries an error is preceded by a Connecting snapshot
        // with the same IsLocal. The session therefore goes from connecting to the failure rather
        // than straight from idle.
        if (snapshot is not null && !snapshot.IsActive && snapshot.ErrorMessage is not null)
        {
            session.Show(CallSnapshot.Idle with { Phase = CallPhase.Connecting, IsLocal = snapshot.IsLocal });
        }
        session.Show(snapshot);
        // A short pause after the snapshot before the call is presented.
        await Task.Delay(100);

        // Presents the call only if it is not already up, so repeated calls do not present it
        // twice.
        if (!shell.IsCallPresented)
        {
            shell.PresentCall();
        }
        // Output is muted exactly when the state is "sound-off". For example, going from
        // "sound-off" to "ended" finds muted true against expected false, and one toggle unmutes
        // it.
        if (call.IsOutputMuted != (state == "sound-off"))
        {
            call.ToggleSound(ToggleSource.User);
        }
        // The coding preview is set on the view model after the snapshot, which carries only the
        // CodingMode value.
        if (state == "coding-mode")
        {
            call.PreviewCodingSession(CodingSession(), "Claude Code · web");
        }
        if (state == "coding-mode-start")
        {
            // Previews the start of a coding session with one project agent, a label and a folder
            // name, for the state that has coding mode but no session yet.
            call.PreviewCodingStart([LocalMcpProjectAgent.ClaudeCode], "Claude Code · web", "web");
        }
        if (state == "translate-picker" || state == "translate-picker-intro")
        {
            call.TranslatePicker.IsOpen = true;
        }
        if (state == "translate-line-menu")
        {
            // "t2" is the Spanish agent line in Translating, so the menu opens on that line.
            call.TranslateLineMenuShown = "t2";
        }
        if (state == "modes-picker" || state == "desktop-modes-picker")
        {
            call.ModesPicker.IsOpen = true;
        }
        if (state == "connect")
        {
            // The conditional call skips this step when the call has no IslandConnect.
            call.IslandConnect?.Ask(new Uri("https://portal.app.example/vault/connect/screens"), "Slack");
        }
        if (state == "connect-mcp")
        {
            // Same as "connect", but asks for the tool-connections page rather than a single app.
            call.IslandConnect?.Ask(new Uri("https://portal.app.example/mcp"), "MCP connections");
        }
        if (state == "composing")
        {
            // Compose mode is opened first, then the draft text is filled in.
            call.ToggleComposeCommand.Execute(null);
            call.Draft = "Book a table for two at 7";
        }
        return null;
    }

    /// <summary>
    /// Swaps the call's runtime offer for one that always returns Unreachable, and restores the
    /// saved delegate when asked to stop. Calls that do not change the wanted state do nothing.
    /// </summary>
    private static void StandInRuntime(CallViewModel call, bool standIn)
    {
        if (standIn && !_runtimeStandsIn)
        {
            _runtimeOfferBefore = call.VoiceRuntimeOffer;
            call.VoiceRuntimeOffer = () => VoiceRuntimeCallOffer.Unreachable;
            _runtimeStandsIn = true;
            return;
        }
        if (!standIn && _runtimeStandsIn)
        {
            // Puts back whatever was saved, even a null delegate, then clears the saved copy and
            // the flag.
            call.VoiceRuntimeOffer = _runtimeOfferBefore;
            _runtimeOfferBefore = null;
            _runtimeStandsIn = false;
        }
    }

    /// <summary>
    /// Hides the sign-in screen so the call can be seen, and records that it did so. It does
    /// nothing when sign-in is not showing, which leaves the flag as it was.
    /// </summary>
    public static void StepSignInAside(ShellViewModel shell)
    {
        if (!shell.ShowsSignIn)
        {
            return;
        }
        shell.ShowsSignIn = false;
        _signInSetAside = true;
    }

    /// <summary>
    /// Undoes ShowAsync and the other screen families, so the shell returns to its normal state
    /// before the next still.
    /// </summary>
    public static async Task HideAsync(ShellViewModel shell)
    {
        // Tells the connect helper the call changed and reports the network as up, undoing
        // "connect", "connect-mcp" and "error-offline".
        shell.Call.IslandConnect?.CallChanged();
        shell.Call.OfflineNudge?.NetworkChanged(true);
        shell.Call.TranslatePicker.IsOpen = false;
        shell.Call.TranslateLineMenuShown = null;
        shell.Call.ModesPicker.IsOpen = false;
        StudioTourScreens.Hide(shell);
        DemoFrontScreens.Hide();
        ModesScreens.Hide(shell);
        ModesCodingScreens.Hide(shell);
        OfflineModelScreens.Hide();
        SpeechServerScreens.Hide(shell.Personalize);
        SpeechServerDownloadScreens.Hide(shell.Personalize);
        VoiceRuntimeScreens.Hide(shell.Personalize);
        PhotoBoothModelsScreens.Hide(shell.Personalize);
        shell.EventRefusedLine = null;
        OfflineScreens.Hide(shell);
        // Restores sign-in only if StepSignInAside hid it, then clears the flag so a second
        // HideAsync does not show it again.
        if (_signInSetAside)
        {
            shell.ShowsSignIn = true;
            _signInSetAside = false;
        }
        // The call is hidden only if it is presented.
        if (shell.IsCallPresented)
        {
            shell.HideCallForSettings();
        }
        // Awaited last, after every other screen is hidden.
        await NotesScreens.EndAsync(shell);
    }
}
