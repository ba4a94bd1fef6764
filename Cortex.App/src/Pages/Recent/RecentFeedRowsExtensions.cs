namespace Cortex.App.Pages.Recent;

/// <summary>What the page asks of a set of feed rows as a whole.</summary>
public static class RecentFeedRowsExtensions
{
    extension(RecentFeedRows rows)
    {
        /// <summary>No row in any of the three sections.</summary>
        public bool IsEmpty => rows.InProgress.Count == 0 && rows.Unread.Count == 0 && rows.History.Count == 0;
    }
}
