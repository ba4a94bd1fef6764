using System.Collections.Generic;
using Cortex.Wire.Voice;

namespace Cortex.App.Modes;

/// <summary>
/// The words of the modes page, in one place: the name of a mode, the voice phrase
/// that reads it out, and the states a tile can be in.
/// </summary>
public static class ModesText
{
    // ----- the page, and the start button -----

    public const string Title = "Modes";
    public const string Caption = "What the assistant can switch into";
    public const string SwitchA11y = "Switch mode";

    // ----- how a mode starts, said out loud -----

    public const string TalkPhrase = "Hey Cortex";
    /// <summary>
    /// Each phrase is both the spoken trigger and the text inside its Voice line. Changing one
    /// changes what the tile tells the user to say.
    /// </summary>
    public const string DictatePhrase = "Start dictating";
    public const string DesktopPhrase = "Desktop mode";
    public const string CodingPhrase = "Coding mode";
    public const string MeetingPhrase = "Record this meeting";

    /// <summary>The language Translation goes into when the one asked for is not known.</summary>
    public const string TranslateInto = "es";

    // ----- every mode's name, what it does, and how it starts -----

    public const string TalkName = "Talk";
    public const string TalkLine = "Questions and tasks, out loud";
    /// <summary>
    /// This is built at compile time from TalkPhrase as Say “Hey Cortex”. It must keep the same
    /// shape as Say(), which TranslateVoice uses.
    /// </summary>
    public const string TalkVoice = $"Say “{TalkPhrase}”";

    public const string TranslateName = "Translate";
    public const string TranslateLine = "Interpret a conversation in two languages";

    public const string DictateName = "Dictate";
    public const string DictateLine = "Type into any app with your voice";
    public const string DictateVoice = $"Say “{DictatePhrase}”";

    public const string DesktopName = "Desktop mode";
    public const string DesktopLine = "Control your apps by voice";
    public const string DesktopVoice = $"Say “{DesktopPhrase}”";

    public const string CodingName = "Coding mode";
    /// <summary>
    /// This is the fallback from CodingLineFor when no agents are connected. With ["Codex"] that
    /// method gives "Hand tasks to Codex", and with two agents their names are joined by " or ".
    /// </summary>
    public const string CodingLine = "Hand tasks to Claude Code or Codex";
    /// <summary>What Coding mode is when it runs on this computer.</summary>
    public const string CodingOfflineLine = "2D arcade games and the dashboard page, offline";
    public const string CodingVoice = $"Say “{CodingPhrase}”";

    /// <summary>
    /// On the folded screen TileName swaps this for MeetingTileName. Only Desktop and Meeting have
    /// a short form; every other mode keeps its own name.
    /// </summary>
    public const string MeetingName = "Record meeting";
    public const string MeetingLine = "Notes with decisions and action items";
    public const string MeetingVoice = $"Say “{MeetingPhrase}”";

    // ----- shortcuts, by the name the screen names the keys -----

    public const string TalkKey = "Right Ctrl";
    /// <summary>
    /// Keycap shortens these for the small label: "Right Alt" becomes "R Alt". A key not starting
    /// with "Right " keeps its full name.
    /// </summary>
    public const string DictateKey = "Right Alt";
    public const string DesktopKey = "Right Shift";

    /// <summary>
    /// The shorter names some tiles go by where there is no room for the full name.
    /// </summary>
    public const string DesktopTileName = "Desktop";
    public const string MeetingTileName = "Meeting";

    /// <summary>One tile's state, written the way the page writes it.</summary>
    public const string Ready = "Ready";
    /// <summary>
    /// State() maps any value other than On, NeedsSetup and NotOfflineYet to Ready.
    /// </summary>
    public const string NeedsSetup = "Needs setup";
    public const string On = "On now";
    public const string NotOfflineYet = "Not available offline yet";

    /// <summary>The label on every tile's start button - read as "Start Coding mode".</summary>
    public const string Start = "Start";
    public const string Switch = "Switch";

    // ----- what a mode needs first, and the button that goes there -----

    public const string SetupDesktopControl = "Turn on Desktop Control first.";
    /// <summary>
    /// Each sentence pairs with the link after it. Setup and SetupLink both return null for
    /// ModeSetup.None. ModesViewModel.OpenSetup sends these three needs to "desktop-control",
    /// "ai-tools" and "offline".
    /// </summary>
    public const string SetupDesktopControlLink = "Open Desktop Control";
    public const string SetupCodingAgent = "Connect Claude Code or Codex first.";
    public const string SetupCodingAgentLink = "Open AI tools";
    public const string SetupOfflineModel = "Download the offline model first.";
    public const string SetupOfflineModelLink = "Open Offline settings";

    /// <summary>Clears <see cref="ModeTips"/>, so each mode's first-use tip reads again.</summary>
    public const string ResetTips = "Reset tips";

    // ----- what a mode's tip says the first time it is on -----

    public const string TranslateFirstUse
        = "Speak in either language. Tap here to change languages or stop.";
    public const string DictateFirstUse
        = "Speak and the assistant types where your cursor is. Tap Stop when you're done.";
    public const string DesktopFirstUse
        = "Ask for what you want done on this computer. Tap Turn off to take back control.";
    public const string CodingFirstUse
        = "Ask about your code or give your coding agent a task. Tap Turn off to go back to talking.";

    // ----- said out loud - a phrase is in curly quotes, as spoken; a shortcut is as printed -----

    /// <summary>The phrase that switches Translation on, by its language's name from the speech server.</summary>
    public static string TranslatePhrase(string language) =>
        "Translate to " + ((TranslationLanguages.Find(language) ?? TranslationLanguages.Find(TranslateInto))?.Name);

    /// <summary>
    /// A phrase made to be read out: "Say" and the phrase in curly quotes.
    /// </summary>
    public static string Say(string phrase) => $"Say “{phrase}”";

    /// <summary>A phrase given a line of its own - curly quotes, not the straight ones a keyboard types.</summary>
    public static string Quoted(string phrase) => $"“{phrase}”";

    /// <summary>The phrase that switches Translation on, read the way the page reads it.</summary>
    public static string TranslateVoice(string language) => Say(TranslatePhrase(language));

    /// <summary>What Coding mode is, by the agents that are connected - or the default line when there are none.</summary>
    /// <remarks>Paired with <see cref="CodingOfflineLine"/> by the page and the Modes menu.</remarks>
    public static string CodingLineFor(IReadOnlyList<string> agents) => agents.Count > 0
        ? $"Hand tasks to {string.Join(" or ", agents)}"
        : CodingLine;

    /// <summary>
    /// A shortcut's short label - a key named "Right ..." is shortened to "R ...";
    /// any other key stays as it is.
    /// </summary>
    public static string Keycap(string key) => key.StartsWith("Right ", StringComparison.Ordinal)
        ? $"R {key["Right ".Length..]}"
        : key;

    /// <summary>
    /// What a mode's tile is called on the folded screen - the short word where there is
    /// one, and the mode's own name anywhere else.
    /// </summary>
    public static string TileName(CortexMode mode, string name) => mode switch
    {
        CortexMode.Desktop => DesktopTileName,
        CortexMode.Meeting => MeetingTileName,
        _ => name,
    };

    /// <summary>What the mode's start button is announced as - one place, so a button never drifts off its words.</summary>
    public static string StartA11y(string name) => $"{Start} {name}";

    /// <summary>The state a tile reads, in the page's own words.</summary>
    public static string State(ModeState state) => state switch
    {
        ModeState.On => On,
        ModeState.NeedsSetup => NeedsSetup,
        ModeState.NotOfflineYet => NotOfflineYet,
        _ => Ready,
    };

    /// <summary>What a mode needs first, as a sentence.</summary>
    public static string? Setup(ModeSetup setup) => setup switch
    {
        ModeSetup.DesktopControl => SetupDesktopControl,
        ModeSetup.CodingAgent => SetupCodingAgent,
        ModeSetup.OfflineModel => SetupOfflineModel,
        _ => null,
    };

    /// <summary>The button that goes to the setting that mode needs.</summary>
    public static string? SetupLink(ModeSetup setup) => setup switch
    {
        ModeSetup.DesktopControl => SetupDesktopControlLink,
        ModeSetup.CodingAgent => SetupCodingAgentLink,
        ModeSetup.OfflineModel => SetupOfflineModelLink,
        _ => null,
    };
}
