/*
 * Holds the words the Desktop Control settings show and the helpers that pick or format them from
 * state. Fixed text is in `const` fields. Text that names the computer is in `static readonly`
 * fields built from `ThisDevice`, which is chosen once, when the type is first used, by whether
 * the process runs on Windows. The helpers take flags, fractions, byte counts or a `LinkState` and
 * return a line of copy, or a `DesktopAccess` or `Tone`, so callers keep no wording of their own.
 */
using System;
using Cortex.App.Shared;
using Cortex.Core;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.WakeWord;

namespace Cortex.App.Settings;

/// <summary>
/// The Desktop Control section's words. Everything a person reads is here, not in the widget.
/// </summary>
public static class DesktopControlText
{
    /// <summary>
    /// `ControlLabel` repeats this wording as a separate constant, so the page heading and the
    /// switch label can be changed apart.
    /// </summary>
    public const string Title = "Desktop Control";
    public const string Cancel = "Cancel";

    // Groups.
    public const string AttentionGroup = "Getting the assistant's attention";
    /// <summary>
    /// The desktop access row: `DesktopAccessCheck` is its button, and `DesktopAccessTurnOnFirst`
    /// is the line shown in place of a result while Desktop Control is off.
    /// </summary>
    public const string DesktopAccessLabel = "Desktop access";
    public const string DesktopAccessCheck = "Check access";
    public const string DesktopAccessTurnOnFirst = "Turn on Desktop Control first.";
    /// <summary>
    /// Shared by two paths: `AccessAvailable` appends it at compile time, and `WindowsAccessNote`
    /// returns it alone when the assistant isn't running as administrator.
    /// </summary>
    public const string AdminAppsNote = "Apps opened as administrator can be controlled only when the assistant is opened as administrator too.";

    // The Windows self-check's words.
    public const string AccessNoCapture = "Window capture is unavailable in this Windows session. Sign in to an unlocked local desktop and check again.";
    /// <summary>
    /// `WindowsAccessNote(true)` returns this in place of `AdminAppsNote`, since the limit on
    /// administrator apps doesn't apply then.
    /// </summary>
    public const string AccessRunningAsAdmin = "The assistant is running as administrator, so it can control apps opened as administrator. Everything it does runs with administrator rights.";
    /// <summary>
    /// Joining two constants with `+` is still a compile-time constant. An interpolated string
    /// could use only `const` parts here, so `ThisDevice` can't appear in it.
    /// </summary>
    public const string AccessAvailable = "Window capture and app accessibility are available. " + AdminAppsNote;
    /// <summary>
    /// The name of the self-check row whose value `AdminSelfCheck` supplies: a sentence starting
    /// "yes:" when running as administrator, else just "no".
    /// </summary>
    public const string AdminSelfCheckName = "Running as administrator";

    /// <summary>
    /// The access check's result, by whether window capture works.
    /// </summary>
    public static DesktopAccess WindowsAccess(bool captureSupported) => captureSupported
        ? new DesktopAccess(true, AccessAvailable)
        : new DesktopAccess(false, AccessNoCapture);

    /// <summary>The note on administrator apps, by whether the assistant runs as administrator.</summary>
    public static string WindowsAccessNote(bool runningAsAdmin) => runningAsAdmin ? AccessRunningAsAdmin : AdminAppsNote;

    /// <summary>Self-check's line for running as administrator.</summary>
    public static string AdminSelfCheck(bool runningAsAdmin) => runningAsAdmin
        ? "yes: the assistant can control apps opened as administrator"
        : "no";
    /// <summary>
    /// The three pointer modes follow: `HandsShowMe`, `HandsGhost` and `HandsOff`. `HandsInfo`
    /// explains all three in one paragraph, so renaming a mode means editing both the label and
    /// that paragraph.
    /// </summary>
    public const string HandsLabel = "Show what the assistant does";
    public const string HandsHint = "A pointer moves to each thing it clicks or types into";
    public const string HandsInfo = "Show me moves your own pointer there first; moving the mouse stops it, and it never goes to a password field. Ghost draws a second pointer and leaves yours alone. Off shows nothing.";
    public const string HandsShowMe = "Show me";
    public const string HandsGhost = "Ghost";
    public const string HandsOff = "Off";
    public const string MethodLabel = "How the assistant finds things on screen";
    /// <summary>
    /// Describes every method in `DesktopMethodChoices` at once. The timings and percentages here
    /// are written out again in each method's detail line, so a changed figure has to be changed in
    /// each place.
    /// </summary>
    public const string MethodInfo = "Claude vision, the default, finds every press in a screenshot, then presses the control under that point when there is one and checks the press landed. Offline, when the server can't be reached, or in a window with a password or sign-in prompt (never sent), the element index takes over. Automatic reads each app's accessibility tree first, the fastest way, and asks Claude vision only when the screen has no readable controls: painted text, canvases, remote desktops, pictures. The live observer, on unless Element index or Classic is picked, keeps the tree's map ready while desktop mode is on. Classic is the original search. Vision (UI-TARS) runs a model on this computer, offline, after a one-time download, but is much slower. Timings and success rates are from the assistant's own test screens. A change applies to the next step.";
    public const string MethodAuto = "Automatic";
    public const string MethodIndex = "Element index";
    /// <summary>
    /// `DesktopMethodChoices.Of` writes its own literals with this same wording for each method
    /// other than Automatic. A change to these detail constants doesn't reach the methods menu;
    /// only Automatic's line comes from this class, through `MethodAutoDetail`.
    /// </summary>
    public const string MethodIndexDetail = "Reads the app's accessibility tree: about 0.3 s, 100% on our tests. Can't see painted controls.";
    public const string MethodObserver = "Element index + live observer";
    public const string MethodObserverDetail = "Keeps the front window mapped. Faster presses, a little idle CPU.";
    public const string MethodClassic = "Classic";
    public const string MethodClassicDetail = "The original search. Slower; try it if an app misbehaves.";
    public const string MethodVision = "Vision (UI-TARS, local)";
    public const string MethodVisionDetail = "Runs UI-TARS on this computer, offline: about 30 s a step, 59-71% on integrated graphics.";

    /// <summary>The line under Automatic, which reads differently where the element index isn't on.</summary>
    public static string MethodAutoDetail(bool indexByDefault) => indexByDefault
        ? "Element index first (about 0.3 s), Claude vision when nothing on screen is readable."
        : "Classic search first, Claude vision when nothing on screen is readable.";
    /// <summary>
    /// `Offered` lists Claude vision first, then Automatic, then the two element index rows when
    /// present, then Classic, then Vision.
    /// </summary>
    public const string MethodClaudeVision = "Claude vision (recommended)";
    public const string MethodClaudeVisionDetail = "Finds every press in a screenshot: about 1 s, 96% on our tests. Uses the element index offline.";
    /// <summary>
    /// When `DesktopMethodSupport.ElementIndex` is false, `Offered` leaves out both the Element
    /// index and the observer rows, which is what this note explains.
    /// </summary>
    public const string MethodNotOnLinux = "Element index isn't on Linux yet; the live observer comes with it.";

    /// <summary>The line under the control group while a variable decides, so the dropdown can't be the whole explanation.</summary>
    public static string MethodForced(string variables) => $"{variables} is set on {ThisDevice}, so it decides until it's removed.";

    // Vision's install: one line of state, one action that is the same on every state it's shown in.
    public const string VisionSetUp = "Set up";
    /// <summary>
    /// Action labels for the Vision install. The state line comes from these constants or from
    /// `VisionNotInstalled`, which shows at least 1 GB. Examples: 400,000,000 bytes rounds to 0 and
    /// is raised to 1, and 2,600,000,000 rounds to 3. `Math.Round` sends halves to the even number,
    /// so 2,500,000,000 shows 2.
    /// </summary>
    public const string VisionTryAgain = "Try again";
    /// <summary>
    /// Shown after the download finishes, while the files are checked, between `VisionDownloading`
    /// and the installed state.
    /// </summary>
    public const string VisionVerifying = "Checking the download…";
    public const string VisionFailed = "The download stopped. Try again to pick up where it left off.";
    /// <summary>
    /// Starts with a space so it can be put straight after another sentence with no separator of
    /// its own.
    /// </summary>
    public const string VisionSwitchesWhenReady = " The assistant switches to Vision when it's ready.";

    /// <summary>The line before Vision is installed, with the download's size in whole gigabytes, at least one.</summary>
    public static string VisionNotInstalled(long bytes) =>
        $"Vision runs UI-TARS on {ThisDevice}: a one-time download of about {Math.Max(1, (int)Math.Round(bytes / 1e9))} GB.";

    /// <summary>Vision's download progress, in whole percent.</summary>
    public static string VisionDownloading(double? fraction) =>
        fraction is { } f ? $"Downloading UI-TARS… {(int)Math.Round(f * 100)}%" : "Downloading UI-TARS…";

    /// <summary>How the copy names this computer.</summary>
    private static readonly string ThisDevice = OperatingSystem.IsWindows() ? "this PC" : "this computer";

    /// <summary>
    /// A `static readonly` field, because it interpolates `ThisDevice`, which isn't a constant.
    /// Static fields are set in the order they are written, and `ThisDevice` is declared above this
    /// one. A field that uses `ThisDevice` but sits above its declaration would read null and show
    /// an empty gap.
    /// </summary>
    public static readonly string ControlInfo = $"The assistant works through tasks in the apps on {ThisDevice}. The plan appears here first and waits for you to approve it. Off, the assistant only talks.";
    public static readonly string ControlConsentTitle = $"Let the assistant control {ThisDevice}?";
    /// <summary>
    /// The consent dialog for turning on Desktop Control. `ControlConsentConfirm` is its confirm
    /// button, and the shared `Cancel` label serves as its other choice.
    /// </summary>
    public static readonly string ControlConsentMessage = $"The assistant will be able to click and type in other apps on {ThisDevice} — the same things you would do with the mouse and keyboard. It shows you the plan first and stops to ask before anything the plan did not already tell you about. You can turn this off at any time.";
    public const string ControlLabel = "Desktop Control";
    public const string ControlHint = "Uses your apps once you approve a plan";
    public const string ControlConsentConfirm = "Turn on Desktop Control";
    public const string AutoRunLabel = "Run without asking";
    public const string AutoRunHint = "Skips approving each plan";
    /// <summary>
    /// `AutoRunConsentTitle`, `AutoRunConsentMessage` and `AutoRunConsentConfirm` below form a
    /// second consent dialog, the same shape as Desktop Control's.
    /// </summary>
    public const string AutoRunInfo = "The assistant runs a script the moment it writes one and works through a task without showing you the plan first. Off, you see and approve each one.";
    /// <summary>
    /// A hint for auto-run during desktop mode, separate from `AutoRunHint`, which is the everyday
    /// hint.
    /// </summary>
    public const string AutoRunDesktopModeHint = "On during desktop mode";
    public const string AutoRunConsentTitle = "Run scripts without asking?";
    public const string AutoRunConsentMessage = "The assistant will run desktop scripts as soon as it writes them, and carry out a multi-step task without showing you the plan first. A generated script still cannot use shell commands, admin rights, keystrokes, terminals, file writes or deletion, and the assistant will still stop and ask before doing anything consequential the plan did not already spell out. You can turn this off at any time.";
    public const string AutoRunConsentConfirm = "Turn on auto-run";
    public const string HotkeyLabel = "Keyboard shortcut";
    /// <summary>
    /// The mute and sound chords are fixed words in this text; nothing in this class takes them
    /// from a setting.
    /// </summary>
    public const string HotkeyInfo = "Press it in any app to talk to the assistant, the same as clicking the floating orb. While the assistant is listening, Ctrl+Alt+M mutes and unmutes your microphone and Ctrl+Alt+S turns the assistant's sound off and on.";

    /// <summary>The status line next to a chord another app holds.</summary>
    public static string HotkeyInactive(string chord) => $"{chord} is used by another app.";
    public const string HotkeyChange = "Change";
    /// <summary>
    /// Shown while a new chord is being recorded. `HotkeyTaken`, `HotkeyNeedsModifier` and
    /// `HotkeyUnsupportedKey` are the refusals a recorded chord can get.
    /// </summary>
    public const string HotkeyCapturing = "Press the new shortcut…";
    public const string HotkeyTaken = "That shortcut is taken.";
    public const string HotkeyNeedsModifier = "Add Ctrl, Alt or Win to the key.";
    public const string OrbPinLabel = "Where the orb rests";
    /// <summary>
    /// Describes both pin modes, the window and a display, in one string, matching the orb menu's
    /// Pin to choice it mentions.
    /// </summary>
    public const string OrbPinInfo = "The window you're in: the orb moves to just under each window you switch to. A display: it stays above that display's taskbar whatever window is in front. The orb's right-click menu has the same choice under Pin to.";
    public const string CallKeyLabel = "Start and end calls";
    /// <summary>
    /// Fixed key names written into the text. Like `DictationKeyToken` and `DesktopModeKeyToken`,
    /// they don't change with a recorded key.
    /// </summary>
    public const string CallKeyToken = "Right Ctrl";
    public const string CallKeyInfo = "Tap Right Ctrl on its own to start a call, and again to end it. While dictation's call is still open, the first tap turns it into a conversation. Shortcuts like Ctrl+C work as before.";
    public const string DictationKeyLabel = "Hold to dictate";
    public const string DictationKeyToken = "Right Alt";
    public const string DictationKeyInfo = "Hold Right Alt on its own to type what you say where your cursor is, and let go to stop. The first hold starts a call for dictation, which stays up quietly for a minute after. A quick tap does nothing, and neither does Right Alt with another key pressed straight away to type a character.";
    public const string DesktopModeKeyLabel = "Start and stop desktop mode";
    public const string KeyChange = "Change";
    /// <summary>
    /// The three `…Name` strings tell apart the three controls that all read `KeyChange`, one for
    /// each single-key binding.
    /// </summary>
    public const string KeyChangeCallName = "Change the key that starts and ends calls";
    public const string KeyChangeDictationName = "Change the key held to dictate";
    public const string KeyChangeDesktopModeName = "Change the key that starts and stops desktop mode";
    public const string KeyRecordWaiting = "Press a key…";
    /// <summary>
    /// A composite format string, not an interpolated one: `{0}` stays literal until
    /// `string.Format` fills it with the key's name. For example, "call" gives "Press the key you
    /// want for the call key. Esc cancels."
    /// </summary>
    public const string KeyRecordPrompt = "Press the key you want for the {0} key. Esc cancels.";
    /// <summary>
    /// `KeyUseAnyway`, `KeyCancel` and `KeyReset` are the choices offered around key recording;
    /// `KeyReset` goes back to the three default keys named above.
    /// </summary>
    public const string KeyUseAnyway = "Use anyway";
    public const string KeyCancel = "Cancel";
    public const string KeyReset = "Use default keys";
    public const string DesktopModeKeyToken = "Right Shift";
    public const string DesktopModeKeyInfo = "Tap the right Shift key on its own to let the assistant act on this computer without asking, and tap it again to stop. With no call up, it starts one in desktop mode. Shift with a letter or a click works as before.";
    public const string CallKeyRefusedNote = "Windows blocked these keys. Restart On-Device assistant for OEMs to try again.";
    /// <summary>
    /// `CallKeyRefusedNote`, `CallKeyWaylandNote` and `CallKeyFocusedOnlyNote` each describe a
    /// different limit on the single-key bindings.
    /// </summary>
    public const string CallKeyWaylandNote = "On Wayland, these keys work only in the assistant's windows.";
    public const string CallKeyFocusedOnlyNote = "These keys work only while the assistant's window is in front.";
    public const string HotkeyUnsupportedKey = "Use a letter, number, function key or Space.";
    public const string ControlAppsLabel = "Control apps";
    public const string ControlAppsHint = "For one-off requests in a call";
    /// <summary>
    /// This switch covers only one-off requests in a call; an approved task can click and type
    /// whether or not it is on.
    /// </summary>
    public const string ControlAppsInfo = "When this is on, the assistant can click and type in other apps — the same things you would do with the mouse and keyboard. A task you approve can always do this; the switch is for one-off requests made in a call.";
    public const string LinkLabel = "Link to the assistant";
    public static readonly string LinkInfo = $"While the assistant is open here, {ThisDevice} stays linked to your account, so the assistant knows which local servers are ready for your calls on {ThisDevice}.";
    public const string LinkOn = "Linked";
    /// <summary>
    /// Also the start of `LinkStatus`'s Waiting line, which appends the retry count: with
    /// `RetryInSeconds` at 5 it reads "Connecting… (5s)". Any phase other than Linked, Connecting
    /// or Waiting reads as `LinkOff`, in the Tertiary tone.
    /// </summary>
    public const string LinkConnecting = "Connecting…";
    public const string LinkOff = "Not linked";
    /// <summary>
    /// Must be `const` because `WakeWordLabel` and `WakeWordInfo` use it as a default parameter
    /// value, and C# allows only compile-time constants there.
    /// </summary>
    public const string WakePhrase = "Hey Cortex";
    public const string WakeWordHint = "Keeps the microphone on";
    public const string AdvancedGroup = "Advanced";
    /// <summary>
    /// Chosen by the same Windows test as `ThisDevice`, so every other operating system is told
    /// "Not on Linux yet."
    /// </summary>
    public static readonly string WakeWordNotYet = OperatingSystem.IsWindows() ? "Not on Windows yet." : "Not on Linux yet.";
    public static readonly string WakeWordListening = $"Listening on {ThisDevice}";
    /// <summary>
    /// `WakeWordModelDownloading` below is the base that `WakeWordModelDownloadingAt` adds a
    /// rounded percent to, for example "Getting the wake word model… 34%" for a fraction of 0.34.
    /// </summary>
    public static readonly string WakeWordModelReady = $"Wake word model ready on {ThisDevice}.";
    public const string WakeWordModelDownloading = "Getting the wake word model…";
    public const string OfflineTitle = "Offline";
    public const string WorkOfflineLabel = "Work offline";
    public static readonly string WorkOfflineHint = $"Calls stay on {ThisDevice} instead of the cloud, and only while this is on.";
    public const string OfflineModelName = "Offline model";
    public const string ModelNotDownloaded = "Not downloaded";
    /// <summary>
    /// Says "this PC" outright, as several constants here do. Only the `static readonly` fields and
    /// the methods can use `ThisDevice`.
    /// </summary>
    public const string ModelNotSupported = "Not on this PC: there's no way to run it here";
    public const string ModelVerifying = "Checking the download";
    public const string ModelTurnedOff = "Downloaded, turned off";
    /// <summary>
    /// `ModelDownloading` below rounds its percent down, while `VisionDownloading` and
    /// `WakeWordModelDownloadingAt` round to nearest. A fraction of 0.996 reads 99% for the model
    /// but 100% for Vision. With no fraction, each shows its line without a number.
    /// </summary>
    public const string ModelCouldNotDownload = "Couldn't download";

    /// <summary>The model's progress line, in whole percent rounded down.</summary>
    public static string ModelDownloading(double? fraction) =>
        fraction is { } f ? $"Downloading · {(int)Math.Floor(f * 100)}%" : "Downloading…";
    public const string TalkOnlineOn = "Talk calls use the voice runtime on this PC even while you're online.";
    public const string ShowCodingFolder = "Show folder";

    /// <summary>Where Coding's projects live on this computer.</summary>
    public static string CodingFolder(string folder) => $"Coding's projects are in {folder}.";
    public const string WorkOfflinePageHint = "The assistant works on this computer, with no internet. Commands and dictation only, no conversation.";
    public const string WorkOfflineTalkHint = "Speech, voice and the model run on this PC, with no internet, and the assistant can open and arrange your apps when you ask.";
    public const string WorkOfflineOn = "Work offline is on";
    public const string OfflineSettingsLink = "Offline settings";
    public const string OfflineNudgeDismiss = "Dismiss";

    /// <summary>The nudge shown when there's no internet.</summary>
    public static readonly string OfflineNudge = $"No internet. Work offline to keep dictating and controlling {ThisDevice}.";
    /// <summary>
    /// Offline page status values. The fixed ones are constants; those with a size or percent are
    /// methods.
    /// </summary>
    public const string OfflineReady = "Ready";
    /// <summary>
    /// `OfflineGettingReady` takes a percent, not a fraction, and the `int` cast drops the
    /// decimals, so 42.9 reads "Getting ready… 42%".
    /// </summary>
    public const string OfflineNeedsDesktopControl = "Not ready: turn on Desktop Control";

    /// <summary>
    /// The Offline page's status line while it gets ready, with the percent when it's known.
    /// </summary>
    public static string OfflineGettingReady(double? percent) =>
        percent is { } p ? $"Getting ready… {(int)p}%" : "Getting ready…";

    /// <summary>
    /// These are methods, not constants, because the size is formatted at call time by
    /// `LocalModelText.Size`.
    /// </summary>
    public static string OfflineNeedsModel(long bytes) => $"Not ready: download the offline model ({LocalModelText.Size(bytes)})";
    public static string OfflineNoSpace(long bytes) => $"Not ready: needs {LocalModelText.Size(bytes)} free";
    public const string OfflineDownloadFailed = "Download didn't finish";
    public const string OfflineNoInternet = "Can't download without internet";
    public const string OfflineModelOff = "Not ready: the offline model is turned off";
    public const string OfflineNeedsListening = "Not ready: listening needs a one-time download while online";
    /// <summary>
    /// Action labels for the Offline page; `OfflineOpenDesktopControl` pairs with the
    /// `OfflineNeedsDesktopControl` status.
    /// </summary>
    public const string OfflineDownload = "Download";
    public const string OfflineCancel = "Cancel";
    public const string OfflineRetry = "Retry";
    public const string OfflineTurnOn = "Turn on";
    public const string OfflineOpenDesktopControl = "Open Desktop Control";
    /// <summary>
    /// Alternative second lines for a not-ready state, telling what calls do until offline is
    /// ready; `OfflineMeanwhileCommandsOnly` below is the third.
    /// </summary>
    public const string OfflineMeanwhileCloud = "Until then, calls still use the cloud.";
    public const string OfflineMeanwhileNoCalls = "Until then, calls stay on this computer and can't start.";

    /// <summary>For a PC that can't run the model.</summary>
    public const string OfflineMeanwhileCommandsOnly = "Until then, calls stay on this computer, and only dictation and direct commands work.";

    /// <summary>The banner's one line when talk is pointed at a test server instead.</summary>
    public const string OfflineTestServerOn = "Calls are set to use a test server on this computer.";

    /// <summary>The banner's own button.</summary>
    public const string OfflineTestServerOff = "Turn off";
    /// <summary>
    /// `NoVoiceFor` repeats the language name twice, so "French" gives "No French voice yet, so
    /// French translations show as captions."
    /// </summary>
    public const string AddVoice = "Add a voice";

    /// <summary>
    /// The note for a language that has no voice yet, so its translations show as captions.
    /// </summary>
    public static string NoVoiceFor(string language) =>
        $"No {language} voice yet, so {language} translations show as captions.";
    /// <summary>
    /// `MeetingUploadQuestion` asks once with `MeetingUploadYes` and `MeetingUploadNo`.
    /// `MeetingUploadsLabel` and `MeetingUploadsHint` are the lasting switch under the
    /// `MeetingUploadsHeader` heading.
    /// </summary>
    public const string MeetingUploadQuestion = "Upload meetings recorded offline to your account?";
    public const string MeetingUploadYes = "Upload";
    public const string MeetingUploadNo = "Keep on this PC";
    public const string MeetingUploadsHeader = "Meetings";
    public const string MeetingUploadsLabel = "Upload meetings recorded offline";
    public const string MeetingUploadsHint = "Once you're back online, each meeting goes to Notes in your account. Off keeps them only on this PC.";
    public const string LocalSpeechChecking = "Checking…";

    public const string PrimaryProjectLabel = "Primary project";
    /// <summary>
    /// Placeholder text for the empty project field, not a value.
    /// </summary>
    public const string PrimaryProjectPrompt = "e.g. Saga";
    /// <summary>
    /// The inner quotes are escaped, so the example request shows in quotation marks.
    /// </summary>
    public const string PrimaryProjectInfo = "Where work goes when you don't say. \"File a ticket about the login bug\" lands here instead of asking you which project every time.";

    // The service the player opens when nothing's playing, and the plan picker.
    public const string MusicServiceLabel = "Music service";
    /// <summary>
    /// Shown while the music service has neither been learned nor picked.
    /// </summary>
    public const string MusicNotSet = "Not set";
    public const string MusicServiceInfo = "The player the assistant opens when nothing is playing. Learned from what you use, or pick one here.";
    public const string ModelPlanLabel = "Planning model";
    /// <summary>
    /// `ModelPlanThorough` and `ModelPlanFast` are the two choices; `ModelPlanInfo` compares them.
    /// </summary>
    public const string ModelPlanThorough = "Thorough (Opus)";
    public const string ModelPlanFast = "Fast (Sonnet + Haiku)";
    public const string ModelPlanInfo = "Thorough is more careful on hard tasks. Fast plans and acts sooner, and costs less.";

    public const string MicrophoneLabel = "Microphone access";
    public const string MicrophoneOpen = "Open Windows microphone settings";
    public const string MicrophoneInfo = "The assistant can't hear you without microphone access. Turn it on in Windows Settings, then come back to talk.";
    /// <summary>
    /// A Windows Settings URI that opens the microphone privacy page when launched, for the
    /// `MicrophoneOpen` button.
    /// </summary>
    public const string MicrophoneSettingsUri = "ms-settings:privacy-microphone";
    public const string StartOverLabel = "Start over";
    public const string StartOverTitle = "Start over?";
    /// <summary>
    /// Built from `ThisDevice`, so it is `static readonly`; `StartOverConfirm` repeats
    /// `StartOverLabel`'s words on the confirm button.
    /// </summary>
    public static readonly string StartOverMessage = $"This turns Desktop Control off, clears the run history and every setting on {ThisDevice}, and signs you out.";
    public const string StartOverConfirm = "Start over";
    /// <summary>
    /// `Footer` is the short line, and `FooterInfo` its full explanation.
    /// </summary>
    public const string Footer = "Scripts never get shell, admin or file access.";
    public const string FooterInfo = "A script the assistant writes can never use a shell command, take administrator rights, drive a terminal, write or delete files, or shut the machine down — whether or not auto-run is on. A task works the app the way you would, with clicks and keystrokes, and stops to ask before anything the plan did not already tell you about.";
    /// <summary>
    /// The last field built from `ThisDevice`; the methods after it read fields already set, so
    /// their order doesn't matter.
    /// </summary>
    public static readonly string PastRunsLabel = $"Past runs on {ThisDevice}";

    /// <summary>The link's status line.</summary>
    public static string LinkStatus(LinkState link) => link.Phase switch
    {
        LinkPhase.Linked => LinkOn,
        LinkPhase.Connecting => LinkConnecting,
        LinkPhase.Waiting => $"{LinkConnecting} ({link.RetryInSeconds}s)",
        _ => LinkOff,
    };

    /// <summary>The tone the link's status shows in.</summary>
    public static Tone LinkTone(LinkState link) => link.Phase switch
    {
        LinkPhase.Linked => Tone.Success,
        LinkPhase.Connecting => Tone.Warning,
        LinkPhase.Waiting => Tone.Warning,
        _ => Tone.Tertiary,
    };

    /// <summary>"Listen for “Hey Cortex”": the phrase is the whole setting.</summary>
    public static string WakeWordLabel(string phrase = WakePhrase) => $"Listen for “{phrase}”";

    /// <summary>"Getting the wake word model… 34%"</summary>
    public static string WakeWordModelDownloadingAt(double? fraction) => fraction is { } f
        ? $"{WakeWordModelDownloading} {(int)Math.Round(f * 100)}%"
        : WakeWordModelDownloading;

    /// <summary>The wake word's hint, which names the phrase.</summary>
    public static string WakeWordInfo(string phrase = WakePhrase) => WakeWordCopy.Hint(phrase);
}
