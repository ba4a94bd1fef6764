namespace Cortex.App.Call.TicketForm;

/// <summary>
/// All wording for the ticket card. Lines that name the tracker take the card's own word, so
/// Heading("issue") gives "New issue ticket" and OpenIn("issue") gives "Open in issue".
/// </summary>
public static class TicketFormText
{
    public const string ReviewHint = "review, then tap Create";
    public const string Filing = "filing…";
    public const string Failed =  "Couldn't create the ticket";
    public const string NotFiled = "Not filed";

    public const string TitleLabel = "Title";
    public const string TitlePlaceholder = "What needs doing";
    public const string DescriptionLabel = "Description";
    public const string DescriptionPlaceholder = "Details (optional)";
    public const string TeamLabel = "Team";
    public const string ProjectLabel = "Project";

    /// <summary>
    /// The placeholders say blank is allowed, so an empty destination is a valid submission here.
    /// </summary>
    public const string TeamPlaceholder = "Team — leave blank for your usual";
    public const string ProjectPlaceholder = "Project — leave blank for your usual";
    public const string DestinationOther =  "Other…";

    public const string Create = "Create";
    public const string TryAgain = "Try again";
    public const string Cancel = "Cancel";

    /// <summary>The card's heading, led by the tracker's own word.</summary>
    public static string Heading(string tracker) => $"New {tracker} ticket";

    public static string CreatedIn(string tracker) => $"Created in {tracker}";

    /// <summary>Where a submission the call interrupted ended up: the
    /// desktop may or may not have filed it, and may not tell, so the card
    /// points at where the ticket actually lives instead of claiming
    /// either way.</summary>
    public static string Interrupted(string tracker) => $"Filing when the call ended — check {tracker}";

    public static string OpenIn(string tracker) => $"Open in {tracker}";
}
