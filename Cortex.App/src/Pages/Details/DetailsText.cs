using System.Globalization;

namespace Cortex.App.Pages.Details;

/// <summary>The words the detail screens share.</summary>
public static class DetailsText
{
    /// <summary>The button that reads a screen again after a failed load.</summary>
    public const string Retry = "Retry";

    /// <summary>A record screen whose load failed.</summary>
    public const string LoadFailed = "Couldn't load this. Check your connection and try again.";

    /// <summary>A record screen whose store does not hold the record.</summary>
    public const string Gone = "This is no longer available.";

    /// <summary>The note screen's counted words.</summary>
    public static class Notes
    {
        /// <summary>"Jump to 00:01:21".</summary>
        public static string JumpTo(string at) => "Jump to " + at;

        /// <summary>"2 open · 1 done"; only the open count when nothing is done.</summary>
        public static string OpenAndDone(int open, int done) =>
            done == 0 ? Count(open, "open", "open") : $"{Count(open, "open", "open")} · {Count(done, "done", "done")}";

        /// <summary>"1 open item", "3 open items".</summary>
        public static string OpenItems(int count) => Count(count, "open item", "open items");

        /// <summary>"1 turn", "12 turns".</summary>
        public static string Turns(int count) => Count(count, "turn", "turns");

        /// <summary>What the transcript search says when nothing matches.</summary>
        public static string NoResults(string query) => $"Nothing in the transcript matches \"{query}\".";

        private static string Count(int count, string one, string many) =>
            count.ToString(CultureInfo.InvariantCulture) + " " + (count == 1 ? one : many);
    }
}
