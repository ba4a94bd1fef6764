/*
 * Holds the Personalize page's theme card, its display text and an abstract view-model base that
 * keeps UI state in step with a store. Text lives in one static class as constants. The few
 * strings that need runtime values are built by small helper methods. The view model's lifecycle
 * is Start, then store events, then Dispose: Start subscribes once and refreshes, and store
 * changes call OnStoreChanged to queue Refresh. Commands go through Run, which awaits the work,
 * discards any exception and then refreshes. Every refresh from an event or a command passes
 * through the one marshal callback given at construction, which by default runs the action inline.
 */
using Cortex.App.Shared;
using Cortex.Core;
using Cortex.Core.Appearance;

namespace Cortex.App.Pages.Personalize;

/// <summary>
/// Pairs a theme choice with its selection flag so a list of cards can bind directly. Record
/// equality compares Choice and IsSelected, so flipping the flag gives a card that is not equal to
/// the old one.
/// </summary>
public sealed record ThemeCard(ThemeChoice Choice, bool IsSelected)
{
    /// <summary>
    /// Theme and Title read through to Choice, so bindings never reach into the wrapped choice
    /// themselves.
    /// </summary>
    public AppTheme Theme => Choice.Value;
    public string Title => Choice.Title;
}

/// <summary>
/// All text here is constant except the helper methods further down. Entries holding {0} or {1} are
/// format strings whose values the caller supplies, for example TreeDetailsFilled with 3 and 5
/// reads "3 of 5 details filled in".
/// </summary>
public static class PersonalizeText
{
    /// <summary>
    /// Several entries below share the same text under different names, for example Notes and
    /// NoteHistory. Each is a separate constant, so editing one never changes the other.
    /// </summary>
    public const string SettingsSubtitle = "Appearance, device preferences, and account controls.";

    public const string PersonalizeTreeAppearance = "Appearance";

    public const string SectionDevice = "Device & preferences";
    public const string SectionAccount = "Privacy & account";
    public const string SectionApp = "About & advanced";

    public const string Theme = "Theme";
    public const string ThemeAutomatic = "Automatic";
    public const string ThemeDark = "Dark";
    public const string ThemeLight = "Light";

    public const string Title = "Personalize";

    // Search
    public const string SearchPrompt = "Search settings";
    /// <summary>
    /// The curly quotes around {0} are literal typographic characters, not escapes. Only {0} is a
    /// placeholder.
    /// </summary>
    public const string NoResultsTitle = "No results for “{0}”";
    public const string NoResultsMessage = "Check the spelling or try a new search.";

    // The account card's parts.
    public const string SectionProfile = "PROFILE";
    public const string SectionActivity = "ACTIVITY";
    public const string SectionAdvanced = "ADVANCED";
    public const string MyAccount = "My Account";
    public const string TapToAddName = "tap to add your name";
    public const string TapToEditName = "tap to edit name";
    public const string OpenPersonalHint = "Open your personal details";
    public const string GuestTitle = "Make the assistant yours";
    public const string GuestMessage = "Create an account to keep your settings.";
    public const string SignOut = "Sign out";
    public const string SignOutConfirm = "Sign out?";
    public const string Cancel = "Cancel";
    /// <summary>
    /// Takes two values in order: {0} goes before the parentheses and {1} inside them.
    /// </summary>
    public const string VersionLine = "cortex {0} ({1})";
    public const string PoweredBy = "voice powered by Brilalin";
    public const string DataSharing = "What you say goes to Anthropic and Brilalin.";
    public const string TermsOfService = "Terms of Service";
    public const string PrivacyPolicy = "Privacy Policy";
    public const string TermsUrl = "https://assistant.example/terms";
    public const string PrivacyUrl = "https://assistant.example/privacy";

    // The tree's labels.
    public const string Personal = "Personal";
    public const string Constellation = "Your constellation";
    public const string AITools = "AI & tools";
    public const string McpConnections = "MCP connections";
    public const string ConnectedApps = "Connected Apps";
    public const string VoiceStyle = "Voice & Style";
    public const string Preferences = "Preferences";
    public const string OrderOut = "Order Out";
    public const string DesktopControl = "Desktop Control";
    public const string Schedules = "Schedules";
    public const string Lists = "Lists";
    public const string Places = "Places";
    public const string Notes = "Notes";
    /// <summary>
    /// Same text as Notes, but kept as its own constant.
    /// </summary>
    public const string NoteHistory = "Notes";
    public const string CortexComputer = "Your assistant's computer";
    public const string Settings = "Settings";

    // Rows
    public const string Keyterms = "What the assistant listens for";
    public const string Notifications = "Notifications";
    public const string DoNotCall = "Do not call";
    public const string Privacy = "Privacy";
    public const string DeleteAccount = "Delete Account";
    public const string About = "About";
    public const string Server = "Server";
    public const string ServerOpen = "Open";
    public const string Phone = "Phone";
    public const string HomeAddress = "Home address";
    public const string YourRoles = "Your roles";
    public const string Voice = "Voice";
    public const string Modes = "Modes";
    public const string Language = "Language";
    public const string LanguagesISpeak = "Languages I speak";
    public const string LanguagesISpeakFooter = "Understood even when mixed together";
    public const string LanguagesISpeakChoose = "Choose";
    public const string LanguagesISpeakChosen = "chosen";
    public const string LanguagesISpeakSearch = "Search languages";
    public const string LanguagesISpeakNoMatch = "No language matches that.";
    public const string Done = "Done";
    public const string HoldMusic = "Hold music";
    public const string ThinkingModel = "Thinking model";
    public const string DefaultDsva = "DSVA (default)";
    public const string ToolDiscovery = "Tool Discovery";
    /// <summary>
    /// Uses a typographic apostrophe like several other entries. Matching text against a plain
    /// apostrophe will not find these.
    /// </summary>
    public const string ToolDiscoveryHint = "Find tools as needed. Turn off to send all enabled tools directly; large tool lists may exceed this model’s context limit. Applies to your next call.";
    public const string ThinkingModelHint = "The model that handles your spoken conversations.";
    public const string AIToolsSubtitle = "Choose how the assistant thinks and which tools it can use.";
    public const string VoiceIntelligence = "Voice intelligence";
    public const string VoiceIntelligenceFooter = "Saved on this device. Changes apply to your next call.";
    public const string OfflineSpeech = "Offline speech";
    public const string OfflineModel = "Offline mode";
    public const string OfflineModelChoice = "Model";
    public const string OfflineModelFooter = "Picking a model downloads it once; after that it works without internet. Removing it frees the space.";
    public const string OfflineSpeechHint = "Run calls on a Flux server on this computer. Its own model replaces the thinking model, and tools are unavailable.";
    public const string LocalAgentUrl = "Local Voice Agent URL";
    public const string LocalAgentConnection = "Connection";
    public const string LocalAgentServer = "Assistant voice server";
    /// <summary>
    /// This example address also appears inside LocalAgentServerInvalid. The two literals are
    /// independent, so they only stay in agreement if both are edited.
    /// </summary>
    public const string LocalAgentServerPrompt = "ws://127.0.0.1:3011";
    public const string LocalAgentServerInvalid = "Use a ws:// address on this computer, such as ws://127.0.0.1:3011.";
    public const string SpeechServer = "Speech server address";
    public const string OnThisPcDeveloper = "On this PC";
    public const string TalkOnThisPcOnline = "Talk on this PC while online";
    public const string TalkOnThisPcOnlineHint = "Talk calls go to the voice runtime on this PC with Work offline off too, for demos.";
    /// <summary>
    /// The default address named in this sentence is only text; nothing in this class applies it.
    /// SpeechServerPrompt and SpeechServerInvalid repeat the same address as separate literals.
    /// </summary>
    public const string SpeechServerHint = "Where offline listening and speaking look first. Blank uses 127.0.0.1:8000.";
    public const string SpeechServerPrompt = "http://127.0.0.1:8000";
    public const string SpeechServerInvalid = "Use a server on this computer, such as http://127.0.0.1:8000.";
    public const string LocalAgentTest = "Test connection";
    public const string LocalAgentTesting = "Testing the local voice server…";
    public const string OfflineSpeechFooter = "Start the local voice server and a local voice-agent first, then test the connection. If the voice-agent does not allow this address, the call fails instead of using the cloud.";
    public const string OfflineModeVoice = "Offline mode voice";
    public const string LocalVoiceUrl = "Local voice server URL";
    public const string LocalVoiceUrlPrompt = "http://127.0.0.1:8000";
    public const string LocalVoiceUrlInvalid = "Enter an http:// or https:// address, such as http://127.0.0.1:8000.";
    /// <summary>
    /// Names an environment variable inside user-facing text. Renaming the variable elsewhere does
    /// not update this sentence.
    /// </summary>
    public const string LocalVoiceFooter = "Offline mode speaks with Aura on a Brilalin server on this computer, and with the system voice when there is none. Blank uses 127.0.0.1:8000; CORTEX_LOCAL_TTS_URL overrides this.";
    public const string ToolAccess = "Tool access";
    public const string BuiltInTools = "Built-in tools";
    public const string BuiltInToolsHint = "Search, reminders, messages, and the assistant's other actions.";
    public const string McpTools = "MCP tools";
    public const string McpToolsHint = "Use tools from your enabled connections.";
    /// <summary>
    /// These four summaries cover the four on/off combinations of built-in tools and MCP tools:
    /// both on, built-in only, MCP only, and neither.
    /// </summary>
    public const string ToolsAll = "Built-in and enabled MCP tools are available.";
    public const string ToolsBuiltInOnly = "Built-in tools only. Your MCP connections are preserved.";
    public const string ToolsMcpOnly = "MCP tools only. Built-in actions are unavailable.";
    public const string ToolsNone = "Conversation only. No action tools are enabled.";
    public const string WorkspacesAndTools = "Workspaces & tools";
    public const string WorkspacesAndToolsFooter = "Connections and tool permissions sync across your devices.";
    public const string McpConnectionsHint = "Connect a project folder, add an MCP server, and review permissions and requested actions.";
    public const string LocalMcpConnected = "Local MCP server connected on this computer";
    public const string LocalMcpOffForCalls = "Off for calls on this device";
    public const string LocalMcpNotConnected = "No local MCP server connected";
    public const string HowSettingsApply = "How these settings apply";
    public const string HowToolsApply = "Tool access also applies to text sent during the call. Onboarding keeps its required tools. You can always end a call.";
    public const string HowPermissionsApply = "You can allow read-only access for trusted servers. Other MCP actions still require approval.";
    public const string ResearchDepth = "Research depth";
    public const string HearSample = "Hear a sample";
    public const string StopSample = "Stop";
    public const string ReadResultsAloud = "Read results aloud";
    public const string Microphone = "Microphone";
    public const string Speaker = "Speaker";
    public const string PlaybackSpeed = "Playback speed";
    public const string SpeakingSpeed = "Assistant speaking speed";
    public const string Expressiveness = "Assistant expressiveness";
    public const string ExpressivenessNote = "Expressiveness takes effect on your next call.";
    public const string DefaultRideApp = "Default ride app";
    public const string ReachLabel = "How the assistant reaches you";
    public const string CallKey = "Right Ctrl starts and ends a call";
    public const string DictationKey = "Hold Right Alt to dictate";
    public const string Dictation = "Dictation";
    public const string DictationHandsFree = "Tap Right Alt for hands-free";
    public const string DictationCleanup = "Clean up dictation";
    public const string DesktopModeKey = "Right Shift starts and stops desktop mode";
    public const string Offline = "Offline";
    public const string WorkOffline = "Work offline";
    public const string EnableVault = "Enable Vault";
    public const string VaultStatus = "Vault status";
    public const string ActionButton = "Action Button";
    public const string PreferencesDefaults = "Defaults";
    public const string PreferencesCommunication = "Communication";
    public const string RideUber = "Uber";
    public const string RideLyft = "Lyft";
    public const string RideWaymo = "Waymo";
    public const string AgentSection = "agent";

    // Voice & Style, the voice preview, notifications
    public const string GuidedVoiceTitle = "Set up your voice & style";
    public const string GuidedVoiceSubtitle = "Make the assistant sound like you.";
    public const string ChooseByEar = "choose by ear";
    /// <summary>
    /// Lower-case texts such as ChooseByEar and the section names keep their case as written. Any
    /// casing change happens in the view, not here.
    /// </summary>
    public const string MostUsed = "Most used";
    public const string MoreVoices = "More voices";
    public const string VoiceLockedOffline = "Locked while Work offline is on";
    public const string VoiceLockedOfflineNote = "Locked while Work offline is on. Offline, the assistant speaks with a voice on this computer.";
    public const string PermissionSection = "permission";
    public const string AlertsSection = "alerts";
    public const string NotificationAccess = "Notification access";
    public const string NotificationsAllowed = "Allowed";
    public const string NotificationsOffInWindows = "Off in Windows Settings";
    public const string NotificationsOffInWindowsHint = "Windows is blocking notifications from On-Device assistant for OEMs.";
    public const string OpenWindowsSettings = "Open Windows Settings";
    public const string NotificationsViaTray = "Through the tray icon";
    public const string NotificationsViaTrayInfo = "Windows didn't accept On-Device assistant for OEMs as a notification sender, so alerts come from its tray icon instead.";
    public const string DesktopNotifications = "Desktop notifications";
    public const string DesktopNotificationsInfo = "The assistant lets you know when something finishes or needs you, even while it's hidden in the tray.";
    public const string ResearchAlerts = "Research alerts";
    public const string ResearchAlertsHint = "Turn on notifications first.";
    public const string ApprovalAlerts = "Approvals";
    public const string BriefingAlerts = "Daily briefing";
    public const string ThreadAlerts = "Messages from the assistant";
    public const string Sms = "SMS";
    public const string On = "On";
    public const string Off = "Off";

    // "Answer my texts" toggle + its explainer.
    public const string AnswerTexts = "Answer my texts";
    public const string AnswerTextsHint = "Text the assistant to get things done";
    /// <summary>
    /// One long explainer. Its em dash and apostrophes are literal characters in the constant.
    /// </summary>
    public const string AnswerTextsInfo = "Text the Cortex number and the assistant answers — setting reminders, looking things up, texting your saved contacts, placing orders: the same actions it takes on a call. Each message is handled on its own for now, and it can't search your saved email or files over text yet.";
    public const string AnswerTextsUnverifiedHint = "Needs a verified phone number.";

    // Show-my-number + the one-time confirmation-by-text flow.
    public const string SmsAllow = "Allow Cortex to send SMS on my behalf.";
    public const string SmsRepliesBlockedHint = "Replies can't be delivered until you confirm by text above.";
    /// <summary>
    /// The escaped double quotes embed the AnswerTexts label inside this hint. The quoted text must
    /// be edited by hand if AnswerTexts changes.
    /// </summary>
    public const string SmsRepliesOffHint = "Texts to this number get no reply until \"Answer my texts\" is on.";
    public const string SmsCopyNumber = "Copy number";
    public const string SmsConfirmByText = "Confirm by text to re-enable";
    public const string SmsCouldntSave = "Couldn't save changes.";
    public const string OpenSmsSettings = "Open SMS settings";
    public const string Terms = "Terms";
    /// <summary>
    /// Holds the display name. The same wording is also written out literally in other entries,
    /// such as NotificationsOffInWindowsHint, NotificationsViaTrayInfo and CatalogUnsupported, so a
    /// rename must touch each of them.
    /// </summary>
    public const string Cortex = "On-Device assistant for OEMs";

    // Tree groups and captions
    public const string TreeYou = "You";
    public const string TreeEveryday = "Everyday";
    public const string TreeYouCaption = "Your details and how the assistant reaches you";
    public const string PersonalizeApps = "Apps";
    public const string TreeAppsCaption = "Apps the assistant can use";

    // The apps page and its catalog
    public const string AppsConnected = "Connected";
    /// <summary>
    /// Same text as AppsConnected. One is a heading and the other a state label, so each can change
    /// without affecting the other.
    /// </summary>
    public const string AppsStateConnected = "Connected";
    public const string AppsStateNeedsSignIn = "Needs sign-in";
    public const string AppsStatePaused = "Paused";
    public const string TreeNoApps = "None yet";
    public const string AppsConnectAnApp = "Connect an app";
    public const string AppsSearchPrompt = "Search apps";
    public const string AppsSuggested = "Suggested";
    public const string AppsAllApps = "All apps";
    /// <summary>
    /// Like NoResultsTitle, {0} sits between literal curly quotes and ends with a period inside the
    /// constant.
    /// </summary>
    public const string AppsNoMatch = "No apps match “{0}”.";
    public const string AppsAllConnected = "Every app here is connected.";
    public const string AppsSignedOut = "Sign in again to see the apps you can connect.";
    public const string AppsDontSeeIt = "Don't see it?";
    public const string TreeNoAppsToAdd = "No apps are available to add yet.";
    public const string CatalogPublisher = "by {0}";
    public const string CatalogSignIn = "Sign in with the provider";
    public const string CatalogToken = "Needs an access token";
    public const string CatalogNoSignIn = "No sign-in needed";
    public const string CatalogUnsupported = "This app needs a newer version of On-Device assistant for OEMs.";
    public const string CatalogConnectApp = "Connect {0}";
    public const string CatalogLoading = "Loading apps…";
    public const string StatusGroup = "Status";
    public const string FinishConnecting = "Finish connecting";
    public const string ConnectionNeedsAttention = "Connection needs attention";
    public const string CatalogEmpty = "No apps are listed right now.";
    public const string CatalogFinishSignIn = "Finish signing in with your provider. The assistant will update automatically.";
    public const string CatalogContinueSignIn = "Continue sign-in";
    public const string CatalogCancelSignIn = "Cancel sign-in";
    public const string CatalogSignInPending = "Finish or cancel the sign-in you already started.";
    /// <summary>
    /// Builds its sentence by concatenation instead of a format string. For example, variable "X"
    /// and value "v" give "X is set (v), so listening uses it instead of this field." A null
    /// argument concatenates as an empty string in C#, so the method never throws on null.
    /// </summary>
    public static string SpeechServerListeningSetBy(string variable, string value)
        => variable + " is set (" + value + "), so listening uses it instead of this field.";

    /// <summary>
    /// Mirrors the listening helper; only the words "speaking uses it" differ.
    /// </summary>
    public static string SpeechServerSpeakingSetBy(string variable, string value)
        => variable + " is set (" + value + "), so speaking uses it instead of this field.";

    /// <summary>
    /// Ends with a single Unicode ellipsis character, not three periods.
    /// </summary>
    public static string SpeechServerChecking(string address)
        => "Checking for a speech server at " + address + "…";

    public static string SpeechServerFound(string address)
        => "A speech server is answering at " + address + ".";

    /// <summary>
    /// The address appears once, followed by two fixed sentences.
    /// </summary>
    public static string SpeechServerMissing(string address)
        => "Nothing is answering at " + address + ". Start a speech server there, or change the address.";

    /// <summary>
    /// Prefixes the given number unchanged. For example "555 0100" gives "Text 555 0100"; no
    /// formatting of the number happens here.
    /// </summary>
    public static string SmsTextNumber(string number)
        => "Text " + number;

    public const string AppsAddCustomServer = "Add a custom server";
    public const string AppsAddCustomServerHint = "MCP server or project folder";

    // Approvals
    public const string TreeApprovalsOne = "1 action is waiting for your approval";
    public const string TreeApprovals = "{0} actions are waiting for your approval";

    // Apps on calls
    public const string AppsUseOnCalls = "Use your apps in calls";
    public const string AppsUseOnCallsHint = "On this computer";
    public const string AppsUseOnCallsInfo = "Turn off to keep tools from the apps and servers you added out of calls on this computer.";

    // Local approvals
    public const string LocalAutoApprove = "Run requests on this computer without asking";
    /// <summary>
    /// The sentence promises that irreversible actions still ask. That behavior is not enforced by
    /// this text.
    /// </summary>
    public const string LocalAutoApproveHint = "Local tools start as soon as you ask, with no Approve card. Anything that deletes or can't be undone still asks.";
    public const string TreeDesktop = "Desktop";

    public const string TreeAccountCaption = "Sign-in, appearance and legal";
    public const string TreeRidesAndOrders = "Rides & orders";
    public const string TreeReachingYou = "Reaching you";
    public const string TreeVoiceCaption = "How the assistant sounds and listens";
    public const string TreeDelivery = "Delivery";
    public const string TreeListening = "Listening";
    public const string TreeTranscriptsAndData = "Transcripts & data";
    public const string TreeAccount = "Account";
    public const string TreeDeveloper = "Developer";
    public const string TreeResults = "Results";
    public const string TreeSlower = "Slower";
    public const string TreeFaster = "Faster";
    public const string TreeFlat = "Flat";
    public const string TreeAnimated = "Animated";
    public const string TreePlaySample = "Play sample";
    public const string TreePlaying = "Playing";
    public const string TreeYourVoice = "Your voice";
    /// <summary>
    /// The middle dot is a literal separator. {0} follows it, for example "Your voice · American"
    /// with VoiceAccentAmerican.
    /// </summary>
    public const string TreeVoiceKicker = "Your voice · {0}";
    public const string VoiceAccentAmerican = "American";

    public const string TreeFewerVoices = "Fewer voices";
    public const string TreeHoldMusicCaption = "Plays while the assistant works";
    public const string TreeDetailsFilled = "{0} of {1} details filled in";
    public const string TreeNoMatch = "No settings match “{0}”.";
    public const string TreeSignedInAs = "Signed in as {0}.";

    // Page summaries
    public const string SummaryNoneYet = "None yet";
    /// <summary>
    /// The summary entries combine into one line: parts are joined with SummarySeparator, and
    /// SummaryMore adds a count of hidden items, for example "Home +2".
    /// </summary>
    public const string SummarySeparator = " · ";
    public const string SummaryMore = "{0} +{1}";
    /// <summary>
    /// The One and Many pairs let the caller choose grammar by count, for example "1 number" versus
    /// "3 numbers". These constants do not pick the form themselves.
    /// </summary>
    public const string SummaryNumberOne = "{0} number";
    public const string SummaryNumberMany = "{0} numbers";
    public const string SummaryTermOne = "{0} term";
    public const string SummaryTermMany = "{0} terms";
    public const string SummaryActive = "{0} active";
    public const string SummaryPaused = "{0} paused";
    public const string SummaryNext = "next {0}";
    public const string SummaryToday = "today {0}";
    public const string SummaryTomorrow = "tomorrow {0}";

    // Placeholder cards
    public const string AddTool = "Add tool";
    public const string MoreInfo = "More info";

    public const string DeleteAccountSection = "account";
    /// <summary>
    /// The retry text here refers to a refresh gesture and to the Retry entry below.
    /// </summary>
    public const string LoadFailed = "Couldn't load your profile. Pull to refresh or try again.";
    public const string Retry = "Retry";
    public const string Loading = "Loading…";
}

/// <summary>
/// Testable UI-state + command layer for Personalize (Customize). Deterministic:
/// no platform references, no HTTP, no timers.
/// </summary>
public abstract class PersonalizeViewModel : ObservableObject, IDisposable
{
    /// <summary>
    /// Every store-driven and command-driven refresh passes through this callback. A host can use
    /// it to move Refresh onto its UI thread. It is never null after construction.
    /// </summary>
    private readonly Action<Action> marshal;
    /// <summary>
    /// Tracks whether Start has subscribed. Start and Dispose check it, so each pair of calls
    /// subscribes and unsubscribes exactly once.
    /// </summary>
    private bool started;

    /// <summary>
    /// With no marshal callback, actions run inline on whatever thread raises them. This keeps
    /// refreshes synchronous when no dispatcher exists.
    /// </summary>
    protected PersonalizeViewModel(Action<Action>? marshal)
        => this.marshal = marshal ?? (action => action());

    /// <summary>Subscribe to the store and refresh the presentation once.</summary>
    public void Start()
    {
        // A second Start returns here. Otherwise Subscribe would attach twice and each store
        // change would refresh twice.
        if (started) return;
        // The flag is set before Subscribe and the first Refresh run.
        started = true;
        Subscribe();
        // Calls Refresh directly instead of through marshal, so this first projection runs on the
        // thread that called Start.
        Refresh();
    }

    /// <summary>
    /// Undoes only a completed Start. Dispose before Start, or a second Dispose, returns early.
    /// Because the flag is cleared, Start can subscribe again afterwards.
    /// </summary>
    public void Dispose()
    {
        if (!started) return;
        started = false;
        // Unsubscribe runs once per Start, matching the single Subscribe.
        Unsubscribe();
    }

    /// <summary>
    /// Subclasses attach their store handlers here and call OnStoreChanged from them. Unsubscribe
    /// must detach exactly what Subscribe attached.
    /// </summary>
    protected abstract void Subscribe();
    protected abstract void Unsubscribe();

    /// <summary>Re-project the store into UI state.</summary>
    public abstract void Refresh();

    /// <summary>
    /// Store events may arrive on any thread, so Refresh is handed to marshal instead of being
    /// called directly.
    /// </summary>
    protected void OnStoreChanged() => marshal(Refresh);
    /// <summary>
    /// Lets subclasses run other work through the same callback that Refresh uses.
    /// </summary>
    protected void Marshal(Action action) => marshal(action);

    /// <summary>Runs a command off the caller's path and refreshes when done.</summary>
    protected void Run(Func<Task> work) => _ = RunAsync(work);

    /// <summary>
    /// The work's errors stop here and never surface to the caller. RunAsync does not check the
    /// started flag, so a command that finishes after Dispose still triggers a refresh.
    /// </summary>
    private async Task RunAsync(Func<Task> work)
    {
        // Catches every exception, including one thrown synchronously by work() before it returns
        // a task. The failure is dropped without any message. The refresh that follows shows
        // whatever the store now holds.
        try { await work(); } catch (Exception) { /* settings write failed */ }
        // Runs after success or failure, so the UI always re-reads the store once per command. It
        // goes through marshal because the continuation may resume on another thread when no
        // synchronization context is present.
        marshal(Refresh);
    }
}
