/*
 * Hands hand-built inputs to the real island, task sheet, tray menu, help bubble and window-number
 * surfaces, picked by kind and then by a state name. IslandStateFor turns a state name into an
 * IslandState; a null name falls back to "ready" and an unknown name yields null. The match tries
 * the literal names first, then any "panel-" name that CallScreens knows, then any name
 * NotesScreens calls a meeting. The small predicates then read the same name to pick the pointer
 * cue, whether the canvas grows, and whether the island sits on the top edge. TaskSheetFor copies
 * the idle snapshot with the shared Goal, Plan and Records, and wraps it in FixedTaskSheet, which
 * ignores every command so the stage never moves.
 */
using System.Collections.Generic;
using Cortex.App.Island;
using Cortex.App.TaskSheet;
using Cortex.Core.Appearance.Orb;
using Cortex.Core.Desktop.Plan;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.App.Screens;

/// <summary>Curated, deterministic frames for the screens-probe: each one is a real surface fed
/// a state shaped by hand, so the PNG it renders is the surface as a user would meet it, with no
/// daemon, model, camera, microphone or tray involved.</summary>
public static class ScreenFixtures
{
    /// <summary>The island bubble.</summary>
    public const string Island = "island";

    /// <summary>The free-standing task sheet.</summary>
    public const string TaskSheet = "task-sheet";

    /// <summary>The tray menu.</summary>
    public const string TrayMenu = "tray-menu";

    /// <summary>The shared help bubble, pointed at a control.</summary>
    public const string ToolTip = "tooltip";

    /// <summary>
    /// The help bubble's wording for the tooltip kind, held as a constant so each run renders the
    /// same words.
    /// </summary>
    public const string ToolTipText = "Search";

    /// <summary>The numbered-window chips.</summary>
    public const string WindowNumbers = "window-numbers";

    /// <summary>The island state that draws a finished line.</summary>
    public const string DoneLineState = "done-line";

    /// <summary>The prefix that parks an island fixture at the screen's top edge.</summary>
    public const string TopPrefix = "top-";

    /// <summary>
    /// The five kinds this class can draw, in the order of the constants above. DoneLineState and
    /// TopPrefix are island state values, and ToolTipText is bubble text; none of them is a kind.
    /// </summary>
    public static readonly IReadOnlyList<string> Kinds =
    [
        Island, TaskSheet, TrayMenu, ToolTip, WindowNumbers,
    ];

    /// <summary>An island drawing a named <see cref="IslandState"/>.</summary>
    public static IslandState? IslandStateFor(string state) => (state ?? "ready") switch
    {
        "ready" or "hover" or "panel" or "modes"
            or "menu" or "menu-panel" => new IslandState(
                IslandGlyphState.Idle, false, 0f, false, false, false, false, null, false,
                OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
                null, false, false, false),
        "docked" or "looked" or "connected" or DoneLineState => new IslandState(
            IslandGlyphState.Idle, true, 0.3f, false, false, false, false, null, false,
            OrbActivity.Resting, 0.3, null, null, false, false, null, false, false,
            null, false, false, false),
        "offline" => IslandState.Idle,
        "working" => new IslandState(
            IslandGlyphState.Working, false, 0f, false, false, false, false, null, false,
            OrbActivity.Working, double.NaN, null, null, false, false, null, false, false,
            null, false, false, false),
        "waiting" or "waiting-hover" => new IslandState(
            IslandGlyphState.Waiting, false, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
            null, false, false, false),
        "dictating" => new IslandState(
            IslandGlyphState.Idle, false, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, "Notepad", false, true, null, false, false,
            null, false, false, false),
        "dictating-muted" => new IslandState(
            IslandGlyphState.Idle, true, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, "Notepad", false, true, null, true, false,
            null, false, false, false),
        "sound-off" => new IslandState(
            IslandGlyphState.Idle, true, 0f, false, false, false, false, null, false,
            OrbActivity.Resting, double.NaN, null, null, false, false, null, false, true,
            null, false, false, false),
        "dictation-paused" => new IslandState(
            IslandGlyphState.Idle, false, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, CaptureWaiting, true, true, null, false, false,
            null, false, false, false),
        "desktop-mode" => new IslandState(
            IslandGlyphState.Idle, false, 0f, false, false, true, false, null, false,
            OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
            null, false, false, false),
        "desktop-mode-off" => new IslandState(
            IslandGlyphState.Idle, false, 0f, false, false, true, true, null, true,
            OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
            null, false, false, false),
        "reconnecting" => new IslandState(
            IslandGlyphState.Idle, true, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, "Reconnecting…", null, false, false, null, false, false,
            null, false, false, false),
        "working-offline-panel" => new IslandState(
            IslandGlyphState.Holding, false, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, null, false, false, OfflineScreens.Listening, false, false,
            null, false, false, false),
        {} panel when IslandPanelCall(panel) is not null => new IslandState(
            IslandGlyphState.Idle, true, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
            null, false, false, false),
        var meetingState when NotesScreens.IsMeeting(meetingState) => new IslandState(
            IslandGlyphState.Idle, false, 0f, false, false, false, false, null, false,
            OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
            null, false, false, false),
        _ => null,
    };

    /// <summary>True for a state whose pointer cue is a hover peek.</summary>
    public static bool IslandHovers(string state) => state is "hover" or "waiting-hover";

    /// <summary>The finished line a fixture draws; null for other states.</summary>
    public static IslandDoneLine? DoneLineFor(string state) => state switch
    {
        DoneLineState => new IslandDoneLine(
            IslandDoneMark.None,
            IslandCardText.SentTo("Sarah Lee"),
            IslandCardSkins.LogoSlug(IslandCardSkin.Gmail),
            IslandCardEditing.Email("email-1")),
        "looked" => IslandDoneLine.Looked,
        "connected" => new IslandDoneLine(
            IslandDoneMark.None,
            IslandConnectText.Connected("Slack"),
            "slack",
            null),
        _ => null,
    };

    /// <summary>True for a fixture drawn parked on the physical screen's top edge.</summary>
    public static bool IslandAtTop(string? state) => state?.StartsWith(TopPrefix, StringComparison.Ordinal) ?? false;

    /// <summary>The bare state behind a top fixture.</summary>
    public static string? IslandBare(string? state) =>
        IslandAtTop(state) ? state![4..] : state;

    /// <summary>True for the state that opens on the modes mirror.</summary>
    public static bool IslandOpensOnModes(string state) => state == "modes";

    /// <summary>True for a state whose canvas is grown rather than idle: a panel, the modes
    /// mirror or a call panel.</summary>
    public static bool IslandGrows(string state) =>
        state is "panel" or "modes" or "working-offline-panel" || IslandPanelCall(state) is not null;

    /// <summary>The call status a panel fixture draws, by the state's suffix after
    /// <c>panel-</c> when <see cref="CallScreens"/> knows it; null otherwise.</summary>
    public static string? IslandPanelCall(string? state) =>
        state is { } value
            && value.StartsWith("panel-", StringComparison.Ordinal)
            && CallScreens.Has(value[6..])
                ? value[6..]
                : null;

    /// <summary>True for the states whose pointer cue is a click.</summary>
    public static bool IslandMenuOpens(string state) => state is "menu" or "menu-panel";

    /// <summary>True for the state that opens the menu over the island's panel.</summary>
    public static bool IslandMenuShowsShrink(string state) => state == "menu-panel";

    /// <summary>A task sheet parked at a named stage.</summary>
    public static ITaskSheet? TaskSheetFor(string state) => (state ?? "idle") switch
    {
        "idle" => new FixedTaskSheet(TaskSheetSnapshot.Idle),
        "composing" => new FixedTaskSheet(TaskSheetSnapshot.Idle with
        {
            Phase = TaskPhase.Composing, Goal = Goal, RunSerial = 1,
        }),
        "approval" => new FixedTaskSheet(TaskSheetSnapshot.Idle with
        {
            Phase = TaskPhase.AwaitingPlanApproval,
            Goal = Goal,
            Plan = Plan,
            RunSerial = 1,
        }),
        "running" => new FixedTaskSheet(TaskSheetSnapshot.Idle with
        {
            Phase = TaskPhase.Running,
            Goal = Goal,
            Plan = Plan,
            Records = Records[..2],
            Activity = "Typing the note",
            RunSerial = 1,
        }),
        "step" => new FixedTaskSheet(TaskSheetSnapshot.Idle with
        {
            Phase = TaskPhase.AwaitingStepApproval,
            Goal = Goal,
            Plan = Plan,
            Records = Records[..2],
            StepPrompt = "Save the note as groceries.txt?",
            RunSerial = 1,
        }),
        "finished" => new FixedTaskSheet(TaskSheetSnapshot.Idle with
        {
            Phase = TaskPhase.Finished,
            Goal = Goal,
            Plan = Plan,
            Records = Records,
            Summary = "Saved groceries.txt in Documents with the three items.",
            Succeeded = true,
            RunSerial = 1,
        }),
        "failed" => new FixedTaskSheet(TaskSheetSnapshot.Idle with
        {
            Phase = TaskPhase.Finished,
            Goal = Goal,
            Plan = Plan,
            Records = Records[..2],
            Summary = "Notepad stopped answering.",
            Succeeded = false,
            ErrorMessage = "Notepad stopped answering.",
            RunSerial = 1,
        }),
        _ => null,
    };

    /// <summary>An island popup over a live desk.</summary>
    public static readonly IslandMenuState MenuState = new(
        Touchless: true,
        OpenOnActivationOffered: true,
        Dictating: true,
        ListeningState: "Listening for “Hey Cortex”",
        ListeningLink: "Microphone settings",
        ListeningValue: "Hey Cortex",
        SoundOn: true,
        CameraOn: false,
        PrivacyAvailable: true,
        DesktopRealMouse: false,
        Modes: null,
        ModesAvailable: false,
        Displays: null);

    /// <summary>The same popup with its physical display marked at the top edge.</summary>
    public static readonly IslandMenuState TopMenuState = MenuState with
    {
        AtTopEdge = true,
        Displays = new[]
        {
            new IslandMenuDisplay("display-1", IslandCaption.DisplayName(1, true)),
            new IslandMenuDisplay("display-2", IslandCaption.DisplayName(2, false)),
        },
    };

    /// <summary>Mixed windows with chips numbered across them.</summary>
    public static readonly IReadOnlyList<NumberedWindow> NumberedWindows = new[]
    {
        new NumberedWindow(1, 1, "Google Chrome", "Launch checklist - Notion", new AtomicRect(0, 0, 1280, 800)),
        new NumberedWindow(2, 2, "Slack", "general", new AtomicRect(0, 0, 1280, 800)),
        new NumberedWindow(3, 3, "Visual Studio Code", "WindowControl.cs - cortex", new AtomicRect(0, 0, 1280, 800)),
    };

    /// <summary>
    /// The capture text for the "dictation-paused" island. It goes in the slot where the dictating
    /// states put "Notepad".
    /// </summary>
    private const string CaptureWaiting = "Click a text field";

    /// <summary>
    /// Static readonly initializers run in textual order. Plan and Records are set after MenuState,
    /// TopMenuState and NumberedWindows, so an earlier initializer that read them would get null.
    /// TaskSheetFor reads them only when it is called, after all of them are set. The plan has
    /// three steps: only the first needs no approval, and only the third carries a concern. Every
    /// task sheet stage from "approval" on shows this plan; "composing" shows the goal alone.
    /// </summary>
    private static readonly TaskPlan Plan = new(
        Goal,
        Summary: "Open Notepad, type the list and save it to Documents.",
        Steps:
        [
            new TaskPlanStep("open_app", "Open Notepad", Arguments: new Dictionary<string, string>
            {
                ["app"] = "notepad",
            }),
            new TaskPlanStep("type", "Type the grocery list", RequiresApproval: true,
                Arguments: new Dictionary<string, string>
                {
                    ["text"] = "eggs, milk, bread",
                }),
            new TaskPlanStep("hotkey", "Save the file as groceries.txt", RequiresApproval: true,
                Concern: "Overwrites a file with the same name"),
        ],
        Prerequisites: ["Notepad must be installed"],
        Expected: "groceries.txt is in Documents",
        SchemaVersion: 6,
        OnDevice: true);

    /// <summary>
    /// One record for each plan step, in the same order, with the duration text rounded by hand:
    /// 1_240 ms shows as "1.2 s", 860 as "0.9 s" and 2_100 as "2.1 s". "Typed 17 characters"
    /// matches the plan's text "eggs, milk, bread": five for "eggs,", one space, five for "milk,",
    /// one space and five for "bread" makes 17. "running", "step" and "failed" show only the first
    /// two records through Records[..2], which slices the array into a new one. "finished" shows
    /// all three.
    /// </summary>
    private static readonly TaskStepRecord[] Records =
    [
        new("open_app", "Open Notepad", "Notepad is open", DurationMs: 1_240, DurationText: "1.2 s"),
        new("type", "Type the grocery list", "Typed 17 characters", null, true, false, 860,
            "0.9 s"),
        new("hotkey", "Save the file as groceries.txt", "Saved groceries.txt", null, true, true,
            2_100, "2.1 s"),
    ];

    /// <summary>
    /// A const, so the Plan initializer above can use it even though it is declared later. The
    /// value is also shared by every non-idle task sheet stage.
    /// </summary>
    private const string Goal = "Write my grocery list in Notepad and save it";

    /// <summary>
    /// Holds one snapshot for the life of the object and never raises Changed, so the sheet stays
    /// on the stage TaskSheetFor picked. Approvals, declines, stop and dismiss do nothing, so a
    /// click in the probe cannot move the sheet on.
    /// </summary>
    private sealed class FixedTaskSheet(TaskSheetSnapshot snapshot) : ITaskSheet
    {
        /// <summary>
        /// Returns the same captured snapshot on every read, so repeated renders see identical
        /// data.
        /// </summary>
        public TaskSheetSnapshot Snapshot => snapshot;

        /// <summary>
        /// Both accessors drop the handler without storing it. A subscriber is never called and
        /// never kept alive by this object, and unsubscribing is harmless even without an earlier
        /// subscribe.
        /// </summary>
        public event Action? Changed
        {
            add
            {
            }

            remove
            {
            }
        }

        /// <summary>
        /// Ignored, so the "approval" frame still shows the plan after its approve button is
        /// pressed.
        /// </summary>
        public void ApprovePlan()
        {
        }

        /// <summary>
        /// Ignored for the same reason: declining does not take the sheet back to idle.
        /// </summary>
        public void DeclinePlan()
        {
        }

        /// <summary>
        /// Ignored, so the "step" frame keeps its StepPrompt on screen.
        /// </summary>
        public void ApproveStep()
        {
        }

        /// <summary>
        /// Declining a step does not end the run or move it to finished.
        /// </summary>
        public void DeclineStep()
        {
        }

        /// <summary>
        /// Stopping has no effect, so the "running" frame keeps its Activity line.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Neither choice about a replacement task changes the snapshot.
        /// </summary>
        public void KeepCurrentTask()
        {
        }

        /// <summary>
        /// Like KeepCurrentTask, this leaves the fixed snapshot in place.
        /// </summary>
        public void AcceptReplacement()
        {
        }

        /// <summary>
        /// Dismissing leaves the sheet's stage unchanged.
        /// </summary>
        public void Dismiss()
        {
        }

        /// <summary>
        /// No run was recorded, so the log text is always the empty string, whatever the stage.
        /// </summary>
        public string RunLogText() => string.Empty;
    }
}
