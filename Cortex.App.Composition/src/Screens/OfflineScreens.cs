namespace Cortex.App.Screens;

using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.Island;
using Cortex.App.Settings;
using Cortex.App.ViewModels;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Screens;

public static class OfflineScreens
{
    public const string Kind = "offline";

    public const string IslandPanel = "working-offline-panel";

    /// <summary>The shell's own listener, put back once the stand-in is done.</summary>
    private static IOfflineListening? listeningBefore;
    private static bool standingIn;

    /// <summary>The shell's own offline banner, put back after the home shot.</summary>
    private static OfflineBannerViewModel? bannerBefore;
    private static bool bannerStandsIn;

    /// <summary>Desktop's <c>SpeechServerNeedsRestart</c> and <c>RestartSpeechServer</c>, replaced as a pair on the speech-server-down shot and handed back.</summary>
    private static (Func<bool> NeedsRestart, Action Restart)? speechServerBefore;

    /// <summary>Coding's model-ready probe and its download, stood in for only while a coding shot is up.</summary>
    private static Func<bool>? codesBefore;
    private static Action? downloadBefore;
    private static bool codesStandIn;

    public static string? Show(string state, ShellViewModel shell, ScriptedCallSession session, CallHistoryStore calls)
    {
        Hide(shell);
        // Talk pins to the bare bar, not to whatever a failed translation last left behind.
        session.Show(CallSnapshot.Idle);
        CallScreens.StepSignInAside(shell);
        shell.Destination = ShellDestination.Home;

        switch (state)
        {
            case "talk":
                Listen(shell);
                shell.PresentOffline(CortexMode.Talk, "home_tile");
                shell.Call.SetOfflineSession(Listening);
                return null;
            // The speech server failed to answer, so the panel carries the warning with Restart right on it.
            case "desktop-speech-server-down":
                Listen(shell);
                // The real pair is saved before it is replaced, so Hide can hand both back
                // together.
                speechServerBefore = (shell.Call.SpeechServerNeedsRestart, shell.Call.RestartSpeechServer);
                // The warning always shows, and pressing Restart does nothing, so the shot stays
                // put.
                shell.Call.SpeechServerNeedsRestart = () => true;
                shell.Call.RestartSpeechServer = () => { };
                shell.PresentOffline(CortexMode.Command, "home_tile");
                shell.Call.SetOfflineSession(Listening);
                return null;
            case "after-call":
                // The order matters. The ended snapshot is built from Current, so it keeps the
                // transcript the connected one set.
                session.Show(CallSnapshot.Idle with { Phase = CallPhase.Connected, IsConnected = true, IsListening = true, Transcript = Said });
                // Stopped, as End leaves it.
                session.Show(session.Current with { Phase = CallPhase.Ended, IsConnected = false, IsListening = false });
                Listen(shell);
                // Presented on the next turn of the UI context when there is one.
                if (SynchronizationContext.Current is { } sync) sync.Post(_ => ShowTalkAfterCall(shell), null);
                else ShowTalkAfterCall(shell);
                return null;
            case "dictate":
                Listen(shell);
                shell.PresentOffline(CortexMode.Dictate, "home_tile");
                shell.Call.SetOfflineSession(Listening);
                return null;
            // All four coding states share one setup. Only the session passed in differs, chosen
            // by Coding(state).
            case "coding" or "coding-start" or "coding-writing" or "coding-hearing":
                Listen(shell);
                StandInCoding(shell, true);
                shell.PresentOffline(CortexMode.Code, "home_tile");
                shell.Call.SetOfflineSession(IslandOffline.From(Coding(state)));
                return null;
            // A call that never made the code-create model its mode.
            case "coding-needs-model":
                Listen(shell);
                // With the model reported missing, no offline session is set, so the card asks for
                // the model.
                StandInCoding(shell, false);
                shell.PresentOffline(CortexMode.Code, "home_tile");
                return null;
            case "meeting":
                Listen(shell);
                shell.PresentOffline(CortexMode.Meeting, "home_tile");
                return null;
            case "translate":
                shell.PresentCall();
                // The translation first starts, then ends with the error. The check below confirms
                // that the failure left the call screen up.
                session.Show(CallSnapshot.Idle with { Phase = CallPhase.Transforming, Translation = new TranslateLanguagePair("en", "es") });
                session.Show(CallSnapshot.Idle with
                {
                    Phase = CallPhase.Ended,
                    ErrorMessage = "Translating offline needs the on-device model. Turn it on in Personalize › Offline.",
                });
                return shell.IsCallPresented ? null : "the failed translation put its screen away";
            case "home":
                if (shell.Home is null) return "this run has no Home";
                // Records are stamped from the fixture's clock, so their ages don't drift between
                // runs.
                calls.ShowLocally(ScreenHistory.Records(ScreensStill.Clock.GetUtcNow()));
                bannerBefore = shell.OfflineBanner;
                bannerStandsIn = true;
                // Constructed directly, so the status resolves to the banner's own face rather than riding whatever the shell default answers.
                shell.OfflineBanner = new OfflineBannerViewModel(new InMemoryDesktopControlSettings { WorkOffline = true, DesktopControlEnabled = true, LocalSpeech = Hears }, null, () => { });
                return null;
            default:
                // This list must stay in step with the cases above.
                return $"unknown offline state '{state}' (talk, desktop-speech-server-down, after-call, dictate, meeting, translate, home, coding, coding-start, coding-writing, coding-hearing, coding-needs-model)";
        }
    }

    private static void ShowTalkAfterCall(ShellViewModel shell)
    {
        shell.PresentOffline(CortexMode.Talk, "home_tile");
        shell.Call.SetOfflineSession(Listening);
    }

    /// <summary>
    /// Stands in for coding's two calls for a coding shot: the model-ready probe and the download it triggers.
    /// </summary>
    /// <remarks>
    /// The real ones are kept from the first coding shot, and the stand-ins are re-pinned on every coding state.
    /// </remarks>
    private static void StandInCoding(ShellViewModel shell, bool modelReady)
    {
        if (!codesStandIn)
        {
            (codesBefore, downloadBefore) = (shell.CodingModelReady, shell.Call.DownloadOfflineModel);
        }
        codesStandIn = true;
        // Each coding state pins its own answer, so a later state overrides an earlier one.
        shell.CodingModelReady = () => modelReady;
        shell.Call.DownloadOfflineModel = () => { };
    }

    /// <summary>
    /// Opens the offline screen in the panel, as the orb's tap does when no call is up.
    /// </summary>
    public static string? ShowInPanel(ShellViewModel shell, ScriptedCallSession session)
    {
        // Set while the panel is still hidden, so the moment it opens it already shows.
        session.Show(CallSnapshot.Idle);
        Listen(shell);
        // This is false while a call is up, and then nothing is pinned.
        if (!shell.ShowsOfflineInPanel())
            return "a call was still up, so the orb's tap did not open the offline screen";

        shell.Call.SetOfflineSession(Listening);
        return null;
    }

    public static void Hide(ShellViewModel shell)
    {
        // Through the call's own stop, so the screenshot shows the same bare state as its close box.
        if (shell.Call.ShowsOffline) shell.Call.EndCommand.Execute(null);
        if (codesStandIn)
        {
            shell.CodingModelReady = codesBefore;
            shell.Call.DownloadOfflineModel = downloadBefore;
            codesBefore = null;
            downloadBefore = null;
            codesStandIn = false;
        }
        if (standingIn)
        {
            shell.OfflineListening = listeningBefore;
            listeningBefore = null;
            standingIn = false;
        }
        if (speechServerBefore is { } before)
        {
            shell.Call.SpeechServerNeedsRestart = before.NeedsRestart;
            shell.Call.RestartSpeechServer = before.Restart;
            speechServerBefore = null;
        }
        if (bannerStandsIn)
        {
            shell.OfflineBanner = bannerBefore!;
            bannerBefore = null;
            bannerStandsIn = false;
        }
    }

    /// <summary>
    /// Any other coding state, "coding" included, gets the finished two-turn card.
    /// </summary>
    private static OfflineSessionState Coding(string state)
    {
        return state switch
        {
            // Mid-generation, with the turn still writing.
            "coding-writing" => new OfflineSessionState(OfflineSessionPhase.Writing, "make breakout with donut bricks", null, null, false, false, "writing the change…", false, 0, true, [Made with { Answer = "Writing it now. Watch it build.", Writing = true, Lines = 4 }]),
            // Listening, with the last turn behind it and the transcript box saying what it heard.
            "coding-hearing" => new OfflineSessionState(OfflineSessionPhase.Listening, "make breakout with donut bricks", null, null, false, false, null, false, 0, true, [Made], "Make the paddle"),
            // The bare card, nothing said yet.
            "coding-start" => new OfflineSessionState(OfflineSessionPhase.Listening, null, null, null, false, false, null, false, 0, true, []),
            _ => new OfflineSessionState(OfflineSessionPhase.Listening, "make the paddle bigger", null, null, false, false, null, false, 0, true,
                [
                    Made,
                    new CodingTurn(2, "Make the paddle bigger.", $"The paddle is {"bigger"}. Press any key to play.", false, 0),
                ]),
        };
    }

    private static void Listen(ShellViewModel shell)
    {
        if (standingIn) return;
        listeningBefore = shell.OfflineListening;
        shell.OfflineListening = new StandIn();
        standingIn = true;
    }

    /// <summary>
    /// An idle listening session with no turns, shared by every non-coding shot.
    /// </summary>
    public static readonly IslandOffline Listening = IslandOffline.From(new OfflineSessionState(OfflineSessionPhase.Listening, null, null, null, false, false, null, false, 0, false, null));

    /// <summary>Mic and speech model there, engine not yet built.</summary>
    private static readonly LocalSpeechPaths Hears = new(true, true, false);

    private static readonly TranscriptEntry[] Said =
    [
        new("u1", TranscriptRole.User, TranscriptKind.Text, "What's the weather like in Brooklyn this afternoon?"),
        new("a1", TranscriptRole.Assistant, TranscriptKind.Text, "It's 68 and clear in Brooklyn, with a light breeze off the water."),
    ];

    private static readonly CodingTurn Made = new(1, "Make breakout with donut bricks.", $"Here's {"Donut Breakout"}. It plays itself until you press a key.", false, 0);

    private sealed class StandIn : IOfflineListening
    {
        // Listens without bringing up the speech server.
        public bool WorkingOffline => true;
        /// <summary>
        /// Reports success, so the screen looks like it is listening.
        /// </summary>
        public bool Listen() => true;
        public void Stop() { }
    }
}
