using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Settings;
using Cortex.App.ViewModels;

namespace Cortex.App.Shell.Studio;

/// <summary>
/// The pages the Studio serves, and the rail that lets you reach each one. This is
/// the whole content surface of Settings: there is no second place a page can live.
/// Every fact comes from <see cref="StudioPage"/>; the rail holds none itself.
/// </summary>
public static class StudioPages
{
    /// <summary>
    /// At least this much of the window's height stays open above and below the frame,
    /// so Settings reads as a window rather than a pane docked to one edge.
    /// </summary>
    public const double FrameGutter = 24;

    /// <summary>Every page, in the order the rail shows it.</summary>
    public static readonly IReadOnlyList<StudioPage> All = Enum.GetValues<StudioPage>();

    /// <summary>The rail's groups, in the order they appear.</summary>
    public static readonly IReadOnlyList<StudioGroup> GroupOrder =
        [StudioGroup.Primary, StudioGroup.Settings, StudioGroup.ThisComputer,
         StudioGroup.SetApart, StudioGroup.Footer];

    /// <summary>Which group a page is shelved under.</summary>
    public static StudioGroup Group(StudioPage page) => page switch
    {
        StudioPage.Home or StudioPage.ModesAndKeys or StudioPage.Activity => StudioGroup.Primary,
        StudioPage.Desktop or StudioPage.Dictation or StudioPage.Privacy => StudioGroup.ThisComputer,
        StudioPage.Developer => StudioGroup.SetApart,
        StudioPage.Account => StudioGroup.Footer,
        _ => StudioGroup.Settings
    };

    /// <summary>The words a group is shelved under.</summary>
    public static string? GroupTitle(StudioGroup group) => group switch
    {
        StudioGroup.Settings => "Settings",
        StudioGroup.ThisComputer => "This Computer",
        _ => null
    };

    /// <summary>Words a person recognises. Settings never calls a page by its leaf name.</summary>
    public static string Title(StudioPage page) => page switch
    {
        StudioPage.Home => "Home",
        StudioPage.Activity => "Activity",
        StudioPage.Apps => "Apps",
        StudioPage.Voice => "Voice",
        StudioPage.Island => "Island",
        StudioPage.ModesAndKeys => "Modes & Tours",
        StudioPage.Everyday => "Everyday",
        StudioPage.CortexComputer => "Your Assistant's Computer",
        StudioPage.Desktop => "Desktop",
        StudioPage.Dictation => "Dictation",
        StudioPage.Privacy => "Privacy",
        StudioPage.Developer => "Developer",
        StudioPage.DemoSettings => "Settings",
        _ => "Account"
    };

    /// <summary>
    /// The words under a page's title, the way Voice, Personalise and Desktop each wear
    /// theirs. <see langword="null"/> for a page whose name already says what it holds.
    /// </summary>
    public static string? Caption(StudioPage page) => CaptionWords(page) is { } words
        ? TapKeyCopy.For(words, TapKeys())
        : null;

    /// <summary>
    /// Home and DemoSettings fall through to null, so Caption returns null for them and never calls
    /// TapKeys. A new page with no arm here also gets no caption rather than an error. Only a
    /// non-null result goes through TapKeyCopy.For.
    /// </summary>
    private static string? CaptionWords(StudioPage page) => page switch
    {
        StudioPage.Activity => "What the assistant did and heard, newest first",
        StudioPage.Apps => "What the assistant can read and act on",
        StudioPage.Voice => "How the assistant sounds and listens",
        StudioPage.Island => "Where the island lives and how it behaves",
        StudioPage.ModesAndKeys => "How you start the assistant, and what each mode needs",
        StudioPage.Everyday => "Your schedules and lists.",
        StudioPage.CortexComputer => "This is your assistant's computer in the cloud, not this PC.",
        StudioPage.Desktop => "What the assistant can see and do on this PC",
        StudioPage.Dictation => "Type with your voice in any app: hold or tap Right Alt",
        StudioPage.Privacy => "Your transcripts, the numbers the assistant never calls, and working offline",
        StudioPage.Developer => "Switches for testing the assistant",
        StudioPage.Account => "You, how the assistant reaches you, sign-in, appearance and updates",
        _ => null
    };

    /// <summary>
    /// The key phrase the caption speaks of: the one place that joins <see cref="Cortex.Core.CallKey.TapKeys"/>
    /// to its words. <see langword="null"/> until the host sets it, and only in a headless run, because
    /// those build the ViewModels without the platform that reads the registry key.
    /// </summary>
    public static Func<Cortex.Core.CallKey.TapKeyBinding?> TapKeys { get; set; } = () => null;

    /// <summary>A Segoe Fluent Icons glyph.</summary>
    public static string Glyph(StudioPage page) => page switch
    {
        StudioPage.Home => "\uE80F",        // Home
        StudioPage.Activity => "\uE823",    // Clock
        StudioPage.Apps => "\uF0E2",        // Grid
        StudioPage.Voice => "\uE8D6",       // AutomatedVoice
        StudioPage.Island => "\uE7F4",      // TVMonitor
        StudioPage.ModesAndKeys => "\uE765",// Keyboard
        StudioPage.Everyday => "\uE787",    // Calendar
        StudioPage.CortexComputer => "\uE753", // World
        StudioPage.Desktop => "\uE770",     // Settings (gear)
        StudioPage.Dictation => "\uE765",   // Keyboard
        StudioPage.Privacy => "\uE72E",     // Lock
        StudioPage.Developer => "\uE943",   // Code
        StudioPage.DemoSettings => "\uE713",// Settings cog
        _ => ""                             // Account
    };

    /// <summary>The scene behind a page's frame.</summary>
    public static StudioTexture Texture(StudioPage page) => page switch
    {
        StudioPage.Home or StudioPage.Island => StudioTexture.Aubergine,
        StudioPage.Activity => StudioTexture.Twilight,
        StudioPage.Apps => StudioTexture.Ocean,
        StudioPage.Voice => StudioTexture.PurplePink,
        StudioPage.ModesAndKeys => StudioTexture.Sunset,
        StudioPage.Everyday => StudioTexture.Haze,
        StudioPage.Privacy => StudioTexture.Teal,
        StudioPage.Account => StudioTexture.Rosa,
        _ => StudioTexture.Storm
    };

    /// <summary>
    /// Each scene's base tone, 0xRRGGBB. The window clears itself to this before the
    /// photograph is placed, so the scene the frame samples is the renderer's own:
    /// a drive that never repaints cannot leave a light window under the dark glass.
    /// </summary>
    public static uint BaseTone(StudioTexture texture) => texture switch
    {
        StudioTexture.Aubergine => 0xB076BD,
        StudioTexture.Twilight => 0x735436,
        StudioTexture.Ocean => 0x79A6C0,
        StudioTexture.PurplePink => 0xB163CA,
        StudioTexture.Sunset => 0x8C5B35,
        StudioTexture.Haze => 0xC38C52,
        StudioTexture.Storm => 0x49714A,
        StudioTexture.Coastal => 0x8CA090,
        StudioTexture.Rosa => 0xB8827B,
        _ => 0x6D7A80 // Teal, the frame's own fallback
    };

    /// <summary>Width lasts a whole page, so the columns stand where consecutive pages expect them.</summary>
    public static StudioPageWidth Width(StudioPage page) => page switch
    {
        StudioPage.Home or StudioPage.Apps or StudioPage.Voice or
        StudioPage.Island or StudioPage.ModesAndKeys => StudioPageWidth.Wide,
        _ => StudioPageWidth.Standard
    };

    /// <summary>The frame's own width for the space the window gives it: wide on a wide display, never flush to the edge.</summary>
    public static double FrameWidth(double available) => Math.Max(0, Math.Min(1000, available - 48));

    /// <summary>Whether a page has leaves to show, given what the product ships.</summary>
    public static bool Shows(StudioPage page, StudioGates gates) => page switch
    {
        StudioPage.Island => gates.Island && gates.Tree.DesktopControl,
        StudioPage.CortexComputer => gates.CortexComputer,
        StudioPage.Desktop => gates.Tree.Shows(PersonalizeLeaf.Desktop),
        StudioPage.Dictation => gates.Tree.Shows(PersonalizeLeaf.Dictation),
        StudioPage.Developer => gates.Tree.Shows(PersonalizeLeaf.Developer),
        // Never shelved on the rail.
        StudioPage.DemoSettings => false,
        _ => true
    };

    /// <summary>The rows to draw, in order: only the pages the product ships.</summary>
    public static IReadOnlyList<StudioPage> Rows(StudioGates gates) => GroupOrder
        .SelectMany(group => All.Where(page => Group(page) == group && Shows(page, gates)))
        .ToList();

    /// <summary>The personalize leaf a page opens, or <see langword="null"/> for a page you go to directly.</summary>
    public static PersonalizeLeaf? Leaf(StudioPage page) => page switch
    {
        StudioPage.Apps => PersonalizeLeaf.Apps,
        StudioPage.Voice => PersonalizeLeaf.Voice,
        StudioPage.ModesAndKeys => PersonalizeLeaf.Modes,
        StudioPage.Everyday => PersonalizeLeaf.Everyday,
        StudioPage.Desktop => PersonalizeLeaf.Desktop,
        StudioPage.Dictation => PersonalizeLeaf.Dictation,
        StudioPage.Privacy => PersonalizeLeaf.Privacy,
        StudioPage.Developer => PersonalizeLeaf.Developer,
        StudioPage.Account => PersonalizeLeaf.Account,
        _ => null
    };

    /// <summary>The page a personalize leaf belongs closest to, for the rail's selection.</summary>
    public static StudioPage From(PersonalizeLeaf leaf) => leaf switch
    {
        PersonalizeLeaf.You or PersonalizeLeaf.Account => StudioPage.Account,
        PersonalizeLeaf.Voice => StudioPage.Voice,
        PersonalizeLeaf.Modes or PersonalizeLeaf.McpConnections => StudioPage.ModesAndKeys,
        PersonalizeLeaf.Offline or PersonalizeLeaf.Privacy => StudioPage.Privacy,
        PersonalizeLeaf.Apps => StudioPage.Apps,
        PersonalizeLeaf.Everyday => StudioPage.Everyday,
        PersonalizeLeaf.Desktop => StudioPage.Desktop,
        PersonalizeLeaf.Dictation => StudioPage.Dictation,
        _ => StudioPage.Developer
    };

    /// <summary>A leaf the rail does not draw, shown under the page that holds it.</summary>
    public static PersonalizeLeaf Folded(PersonalizeLeaf leaf) => leaf switch
    {
        PersonalizeLeaf.You => PersonalizeLeaf.Account,
        PersonalizeLeaf.Offline => PersonalizeLeaf.Privacy,
        _ => leaf
    };

    /// <summary>The page the seam is showing now, for keeping the rail honest.</summary>
    public static StudioPage? Current(
        ShellDestination destination, PersonalizeLeaf? leaf, bool demoSettings = false) => destination switch
    {
        ShellDestination.Home => demoSettings ? StudioPage.DemoSettings : StudioPage.Home,
        ShellDestination.Recent => StudioPage.Activity,
        ShellDestination.CortexComputer => StudioPage.CortexComputer,
        ShellDestination.DesktopControl => StudioPage.Desktop,
        ShellDestination.PastRuns => StudioPage.Desktop,
        ShellDestination.Personalize when leaf is { } shownLeaf => From(shownLeaf),
        _ => null
    };
}
