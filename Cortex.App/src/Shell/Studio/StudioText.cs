using System.Globalization;

namespace Cortex.App.Shell.Studio;

/// <summary>
/// Studio's strings, in one place, so the page that writes one and the test that
/// checks the settings it names cannot disagree about what a press does.
/// </summary>
public static class StudioText
{
    // The navigator. Its labels are the words we teach, so each one is the plain word
    // a person already knows for the thing on screen.
    public const string Home = "Home";
    /// <summary>
    /// The labels from here to Account are the navigator's own words. A label is also what a person
    /// reads on screen, so renaming one changes what they are taught to look for.
    /// </summary>
    public const string Activity = "Activity";
    public const string Apps = "Apps";
    public const string Voice = "Voice";
    public const string Island = "Island";
    public const string ModesAndTours = "Modes & Tours";
    public const string Everyday = "Everyday";
    public const string CortexComputer = "Your Assistant's Computer";
    public const string Desktop = "Desktop";
    public const string Dictation = "Dictation";
    public const string Privacy = "Privacy";
    public const string Developer = "Developer";
    public const string Account = "Account";

    // The old workspace-shaped settings page. It stays compiled and unshown until the
    // fold is deleted, so nothing else refers to it.
    public const string DemoSettings = "Settings";

    // The rail's two groups. "Settings" is the group and still what the old
    // workspace-shaped page calls itself, so the label is shared.
    public const string SettingsGroup = "Settings";
    /// <summary>
    /// This is the rail's second group. It keeps its own label, unlike the first group, which
    /// shares "Settings" with DemoSettings.
    /// </summary>
    public const string ThisComputerGroup = "This Computer";

    // What each page is for, written once here. The list reads every one of them to
    // draw its panel, and a test reads them to prove nothing was misnamed, so a page
    // and the test can never disagree about what a page is for.
    //
    // Present tense, and no trailing full stop: each one reads as a line of support
    // under the title, not as a sentence in its own right.
    public const string ActivityCaption = "What the assistant did and heard, newest first";
    public const string AppsCaption = "What the assistant can read and act on";
    public const string VoiceCaption = "How the assistant sounds and listens";
    public const string IslandCaption = "Where the island lives and how it behaves";
    public const string ModesAndToursCaption = "How you start the assistant, and what each mode needs";
    public const string EverydayCaption = "Your schedules and lists.";
    public const string CortexComputerCaption =
        "This is your assistant's computer in the cloud, not this PC.";
    public const string DesktopCaption = "What the assistant can see and do on this PC";
    public const string DictationCaption = "Type with your voice in any app: hold or tap Right Alt";
    public const string PrivacyCaption = "Your transcripts, the numbers the assistant never calls, and working offline";
    public const string DeveloperCaption = "Switches for testing the assistant";

    // A sentence rather than a phrase: the provider field leads an account, and "You"
    // as a noun reads badly above a field.
    public const string AccountCaption =
        "You, how the assistant reaches you, sign-in, appearance and updates";

    // The brand line the navigator carries. Two lines, as the mockup sets it.
    public const string Wordmark = "On-Device\nassistant for OEMs";
    /// <summary>
    /// CortexByBrilalin below is written out whole rather than built from Wordmark, this word and
    /// the brand. Changing any of those three leaves the window's name as it is.
    /// </summary>
    public const string By = "by";

    // The window's own name, for its automation peer: the same words the login card
    // says, so a person or a test asking what this window is gets the brand name, and
    // the taskbar and the window menu show it where the assistant's name did.
    public const string CortexByBrilalin = "On-Device assistant for OEMs by Brilalin";

    // Top bar.
    public const string Search = "Search";
    public const string SearchActivity = "Search Activity";

    // Activity: the log and the empty state the mockup sets.
    public const string ActivityEmptyEyebrow = "Jobs, calls and briefings";
    public const string ActivityEmptyTitle = "Nothing Here Yet";

    // The account menu's rows, and the disclosure button they open from.
    //
    // The first is the account's reason for being here: reaching the assistant is only
    // sometimes a request it answers, so the verb follows what is true for this person
    // (a message, a call, or nothing at all) rather than the words "talk" and "chat".
    public const string TalkToCortex = "Talk to the assistant";
    public const string SignOut = "Sign out";
    /// <summary>
    /// The hint describes both a left press and a right-click, so it has to change whenever either
    /// of the button's handlers does.
    /// </summary>
    public const string AccountMenuHint = "Opens Account. Right-click for the account menu.";

    // The top bar's back button, which names the workspace it returns to, and the
    // glyph the mockup sets before that name: "← Appearance", not a bare arrow, so a
    // person can see where the button takes them before they press it.
    public const string BackTo = "Back to {0}";
    /// <summary>
    /// The spaces are part of the separator, so crumbs are joined without padding: "Account /
    /// Appearance".
    /// </summary>
    public const string CrumbSeparator = " / ";
    public const string CrumbBack = "←";

    // The update row, and the words every command names it by.
    //
    // The row formats the version it has; the toast and the menu each format the
    // version they were offered. One format per wording, so "Update to 0.4.0" and
    // "Update to v0.4.0" cannot come out of two strings that were meant to agree.
    public const string UpdateTo = "Update to {0}";
    /// <summary>
    /// This is the single ellipsis character, not three dots, and the text has no placeholder, so
    /// it never names a version.
    /// </summary>
    public const string Update = "Update…";
    /// <summary>
    /// The version goes in exactly as it is passed, with no "v" added. Passing "0.4.0" gives
    /// "On-Device assistant for OEMs 0.4.0 is available".
    /// </summary>
    public const string UpdateAvailable = "On-Device assistant for OEMs {0} is available";
    public const string NotNow = "Not now";

    // The wake word. Said where the assistant is started, and said again per page as
    // Modes & Tours decides how to ask for the microphone. Each is the settings line
    // with the phrase filled in, so the top bar, the preference and the permission
    // screens cannot say three different things about the same switch.
    public const string WakeWordOn = "{0} is on";
    /// <summary>
    /// Each wake format takes exactly one placeholder, the phrase. StudioWakeStatus.For passes only
    /// that one argument, so a {1} in any of these would throw FormatException.
    /// </summary>
    public const string WakeWordOff = "{0} is off";
    public const string WakeWordNeedsSetup = "{0} needs setup";
    public const string WakeWordCantOpenMic = "{0} can't open the mic";
    public const string WakeWordCantHearMic = "{0} can't hear the mic";
    public const string WakeWordUnavailable = "{0} isn't available";
    public const string WakeWordSettingsHint = "Shows the wake word settings";

    /// <summary>
    /// A back button's label, naming the workspace it returns to. The composition is the
    /// press's only content, so it is written once here.
    /// </summary>
    public static string Back(string page) =>
        string.Format(CultureInfo.InvariantCulture, BackTo, page);
}
