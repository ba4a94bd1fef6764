namespace Cortex.App.Pages.Home;

/// <summary>The words the Studio card is built out of.</summary>
public static class StudioHeroText
{
    /// <summary>
    /// These names also feed each dot's spoken position. IslandSlide is the fallback name for any
    /// slide Name does not match.
    /// </summary>
    public const string IslandSlide = "Your island";
    public const string DaySlide = "Your day";
    public const string TourSlide = "The tour";

    public const string IslandHeadline = "The assistant is in the orb.";
    public const string IslandBody = "Close this window any time. Talk, dictate and approve from the orb.";

    public const string DayHeadline = "Your Day";

    public const string Email = "Email";

    public const string MorningBriefing = "Morning briefing";
    public const string EveningBriefing = "Evening briefing";
    public const string BriefingReady = "Ready to read";
    /// <summary>
    /// The ellipsis is one character, not three dots.
    /// </summary>
    public const string BriefingGenerating = "Generating…";
    /// <summary>
    /// Uses the same " · " separator that BriefingAt puts between a name and a time.
    /// </summary>
    public const string ConnectEyebrow = "Gmail · Google Calendar";
    public const string ConnectTitle = "Connect Your Accounts";

    public const string TourHeadline = "Let me show you around.";
    public const string TourBody = "About two minutes, out loud: your apps, my voice, your mornings and the island. Skip whenever you like.";
    public const string StartTour = "Start the tour";

    /// <summary>A key as it is held: "Hold Fn".</summary>
    public static string Hold(string key) => "Hold " + key;

    public const string PreviousSlide = "Previous slide";
    public const string NextSlide = "Next slide";
    /// <summary>
    /// Spoken through a dot's Status only while that dot has news.
    /// </summary>
    public const string SomethingNew = "Something new";

    /// <summary>A slide's place in the deck, as a screen reader reads it.</summary>
    public static string Position(string slide, int number, int count) => $"{slide}, {number} of {count}";

    /// <summary>A briefing's name with the time it was produced.</summary>
    public static string BriefingAt(string name, string time) => name + " · " + time;
}
