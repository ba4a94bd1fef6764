namespace Cortex.App.Call;

/// <summary>
/// The few words a score card says, before the view can bind them.
/// </summary>
public static class GameStatus
{
    /// <summary>
    /// Chip matches status against these exact lowercase words. Any other status, including a
    /// capitalised one, shows the detail alone.
    /// </summary>
    public const string Live = "live";

    public const string Final = "final";

    public const string Upcoming = "upcoming";

    /// <summary>
    /// LIVE with the clock, FINAL, or the detail for a game that has not started. With no progress
    /// text, the date instead.
    /// </summary>
    public static string Chip(string status, string detail, string date) => status switch
    {
        Live => detail is not [_, ..] ? Live.ToUpperInvariant() : "LIVE · " + detail,
        Final => Final.ToUpperInvariant(),
        Upcoming => detail is [_, ..] ? detail
        : date is [_, ..] ? date
        : Upcoming.ToUpperInvariant(),
        _ => detail ?? string.Empty,
    };

    /// <summary>
    /// Both this and IsLoser are false unless the game is final and a winner is named. With an
    /// empty winner, neither side is marked.
    /// </summary>
    public static bool IsWinner(string name, string winner, string status) =>
        status == Final && winner is [_, ..] && winner == name;

    /// <summary>
    /// Any name that is not, ordinally, the winner's counts as the loser.
    /// </summary>
    public static bool IsLoser(string name, string winner, string status) =>
        status == Final && winner is [_, ..] && winner != name;
}
