/*
 * Holds the Recent page's user-facing wording as compile-time constants, plus small pure helpers
 * that insert counts, machine names, search queries and step numbers into that wording. Several
 * helpers return an existing constant for the singular or unknown case. For example,
 * DeleteConversationsTitle(1) returns DeleteConversationTitle, so editing a constant also changes
 * what those helpers produce. The class has no fields or mutable state, so its members can be
 * called in any order from any view.
 */
namespace Cortex.App.Pages.Recent;

/// <summary>
/// Every string the Recent UI shows. Kept in one static place so wording is
/// reviewed, not scattered through markup, and order-approval card copy is easy
/// to adjust without touching layout.
/// </summary>
public static class RecentText
{
    /// <summary>
    /// Page chrome. The three lowercase words below it are kept lowercase, unlike the capitalised
    /// titles, so they can sit inside running text.
    /// </summary>
    public const string Title = "Recent";
    public const string Back = "Back";
    public const string MarkAllRead = "Mark All as Read";
    public const string InProgress = "in progress";
    public const string Unread = "unread";
    public const string History = "history";

    /// <summary>
    /// Static search wording. The query-specific "no results" line is built by NoResults further
    /// down.
    /// </summary>
    public const string Search = "Search...";
    public const string ClearSearch = "Clear search";
    public const string NoResultsHint = "Check the spelling or try a new search.";

    /// <summary>
    /// Pair shown together when loading fails; TryAgain is the retry button label.
    /// </summary>
    public const string LoadFailed = "Couldn't load your recent activity.";
    public const string TryAgain = "Try again";

    public const string EmptyTitle = "Nothing here yet";
    /// <summary>
    /// Built from two literals joined with +. Because both parts are constants, the join happens at
    /// compile time and the result is still a const.
    /// </summary>
    public const string EmptyMessage =
        "Conversations the assistant started, approvals, and finished jobs land here. " +
        "Kick things off with a daily local news brief — your first one runs right now.";
    public const string EmptyPrimary = "Get my local news briefing";
    public const string EmptyBusy = "Setting it up…";

    /// <summary>
    /// Prompt for the city before starting the local news brief; Cancel is also used as a general
    /// cancel label.
    /// </summary>
    public const string CityTitle = "Where are you?";
    public const string CityMessage = "We’ll pull local news for this area.";
    public const string CityPlaceholder = "City, State";
    public const string CityConfirm = "Get news";
    public const string Cancel = "Cancel";

    public const string LocalNewsStarted = "On it — your first local news brief is on the way.";
    public const string LocalNewsFailed = "Couldn't start your briefing. Please try again.";

    /// <summary>
    /// Short status words for list rows; Done here is lowercase and separate from DoneSelecting and
    /// VerdictDone.
    /// </summary>
    public const string JustNow = "just now";
    public const string Pending = "pending";
    public const string Cancelled = "cancelled";
    public const string Unconfirmed = "unconfirmed";
    public const string Failed = "failed";
    public const string Done = "done";
    public const string Running = "running";
    public const string NeedsInput = "needs input";

    /// <summary>
    /// Group headers for the list, ordered from newest to oldest as written.
    /// </summary>
    public const string Yesterday = "Yesterday";
    public const string Today = "Today";
    public const string EarlierThisWeek = "Earlier this week";
    public const string Earlier = "Earlier";

    public const string AllCallsTitle = "History";
    public const string NoConversationsYet = "No conversations yet";
    public const string Select = "Select";
    public const string SelectAll = "Select all";
    public const string DoneSelecting = "Done";
    public const string ClearAll = "Clear All";
    /// <summary>
    /// DeleteAllTitle falls back to this when the total count is unknown (null).
    /// </summary>
    public const string DeleteAllQuestion = "Delete all conversations?";
    /// <summary>
    /// DeleteAllButton falls back to this when the total count is unknown (null).
    /// </summary>
    public const string DeleteAll = "Delete all";
    public const string ClearAllMessage = "This removes every conversation from your history. This can't be undone.";

    /// <summary>
    /// Second confirmation for Clear All.
    /// </summary>
    public const string DeleteEverythingTitle = "Really delete everything?";
    /// <summary>
    /// Button for the second Clear All confirmation, shown under DeleteEverythingTitle.
    /// </summary>
    public const string DeleteEverything = "Delete everything";
    public const string DeleteEverythingMessage =
        "This also removes conversations that aren't loaded on this device. There is no undo.";
    /// <summary>
    /// Plural body text; DeleteConversationsMessage picks it for every count other than 1,
    /// including 0.
    /// </summary>
    public const string DeleteThemMessage = "This removes them from your history. This can't be undone.";
    public const string SelectResult = "Select a result to see the details.";
    public const string MorningBriefing = "Morning briefing";
    public const string EveningBriefing = "Evening briefing";
    public const string Briefing = "Briefing";

    /// <summary>
    /// Approval card headings; these two start lowercase, unlike most titles here.
    /// </summary>
    public const string OrderApprovalTitle = "your approval needed";
    public const string CallApprovalTitle = "a call needs your approval";
    public const string Confirm = "Confirm";
    public const string Reject = "Reject";
    public const string CallNow = "Call now";
    public const string NotNow = "Not now";
    public const string Working = "Working…";
    public const string WillAsk = "I'll ask";
    public const string WillShare = "I'll share";
    public const string CallbackNumber = "Your callback number";
    public const string NothingShared = "Nothing else about you";
    public const string BridgeNote = "If they ask for you, I'll ring you first and connect you.";
    public const string KindContact = "Contact";
    public const string KindBusiness = "Business";
    public const string KindNumber = "Number";
    public const string WaitingForConfirmation = "Waiting for your confirmation…";
    public const string WorkingOnIt = "Working on it…";
    public const string Result = "result";
    public const string RunAgain = "Run again";
    public const string Starting = "Starting…";
    public const string RerunFailed = "Couldn't start it again. Try again.";
    public const string RerunUnavailable = "This one can't be run again.";
    public const string RerunOffline = "You're offline. Try again when you're back online.";
    public const string RerunServerTrouble = "The assistant is having trouble right now. Try again shortly.";
    public const string Copy = "Copy";
    /// <summary>
    /// DeleteSelected reuses this at a count of 0, and DeleteConversationsButton reuses it at 1.
    /// </summary>
    public const string Delete = "Delete";
    public const string QuickGlance = "Quick glance";

    public const string JobError = "Your agent ran into a problem completing this task. Try asking again or rephrase your request.";
    public const string StillWorking = "Working on it… this can take a minute. We'll let you know when it's ready.";
    public const string NoResult = "This task didn't return a result. Try asking again.";
    public const string NotFound = "Not found.";
    public const string RequestFailed = "Request failed";

    /// <summary>
    /// Label for editing a past request before running it again.
    /// </summary>
    public const string EditRequest = "Edit request";
    public const string EditRequestHint = "Edit your request, or run it again as-is.";

    public const string Listen = "Listen";
    public const string Preparing = "Preparing…";
    public const string Paused = "Paused";
    public const string ReadingAloud = "Reading aloud";
    public const string StopReading = "Stop";
    public const string PauseReading = "Pause";
    public const string ResumeReading = "Resume";
    public const string PlaybackSpeed = "Playback speed";

    /// <summary>
    /// Outcome and verdict labels for finished jobs; VerdictDone is capitalised, unlike the
    /// lowercase Done status above.
    /// </summary>
    public const string OrderConfirmed = "Order confirmed";
    public const string CallComplete = "Call complete";
    public const string CouldntConfirm = "Couldn't confirm";
    public const string NoAnswer = "No answer";
    public const string OrderNotPlaced = "Order not placed";
    public const string OrderNotPlacedNote = "The order couldn't be placed. Try again or place it manually.";
    public const string VerdictDone = "Done";
    public const string VerdictUnverified = "Not confirmed";
    public const string VerdictNeedsYou = "Needs you";
    public const string VerdictBlocked = "Couldn't finish";
    public const string VerdictUnchanged = "No change";
    public const string ModelAsserted = "The assistant's word, not yet checked";
    public const string WhatItSaw = "What it saw";
    public const string RanOnOwnComputer = "Ran on the assistant's computer";

    // Wording shared across the conversation and transcript views, so the
    // same string doesn't drift when it's written in two places.
    public const string CopyTranscript = "Copy Transcript";
    /// <summary>
    /// Displayed as written. The constant's name and its value are separate, so renaming one does
    /// not affect the other.
    /// </summary>
    public const string Cortex = "On-Device assistant for OEMs";
    public const string DeleteConversationTitle = "Delete this conversation?";
    public const string DeleteConversationMessage = "This removes it from your history. This can't be undone.";
    public const string UntitledSession = "Untitled session";

    /// <summary>
    /// Format for a job's title on a given machine; <c>{0}</c> is the machine name.
    /// </summary>
    public const string TaskOnMachineFallback = "A task on {0}";

    /// <summary>
    /// Trims only the query, then wraps it in curly quotes. For example, "  pizza " gives No
    /// Results for “pizza”. A null query throws at Trim.
    /// </summary>
    public static string NoResults(string query) => "No Results for “" + query.Trim() + "”";

    /// <summary>
    /// The Select-mode destructive button. The count only appears once something
    /// is actually checked — showing "Delete (0)" against an empty selection would
    /// look like it's counting down toward something.
    /// </summary>
    public static string DeleteSelected(int count) => count != 0 ? $"Delete ({count})" : Delete;

    /// <summary>
    /// Titles the delete-all confirmation for the true count of what it's about
    /// to remove, not the loaded-page size — these are the same number only when
    /// the list is short enough to need just one page.
    /// </summary>
    public static string DeleteAllTitle(int? count) => count switch
    {
        null => DeleteAllQuestion,
        1 => "Delete your only conversation?",
        _ => $"Delete all {count} conversations?",
    };

    /// <summary>
    /// Mirrors DeleteAllTitle. null gives "Delete all", 1 gives "Delete it", and 5 gives "Delete
    /// all 5". Zero is not special-cased and gives "Delete all 0".
    /// </summary>
    public static string DeleteAllButton(int? count) => count switch
    {
        null => DeleteAll,
        1 => "Delete it",
        _ => $"Delete all {count}",
    };

    /// <summary>
    /// 1 reuses DeleteConversationTitle, and 3 gives "Delete 3 conversations?". Zero and negatives
    /// also take the plural branch.
    /// </summary>
    public static string DeleteConversationsTitle(int count) =>
        count == 1 ? DeleteConversationTitle : $"Delete {count} conversations?";

    /// <summary>
    /// Button paired with DeleteConversationsTitle: 1 gives "Delete", and 4 gives "Delete 4".
    /// </summary>
    public static string DeleteConversationsButton(int count) =>
        count == 1 ? Delete : $"Delete {count}";

    /// <summary>
    /// Chooses between the singular and plural body text without showing the count itself.
    /// </summary>
    public static string DeleteConversationsMessage(int count) =>
        count == 1 ? DeleteConversationMessage : DeleteThemMessage;

    /// <summary>
    /// Surfaces a partial-failure result honestly instead of silently dropping
    /// some failures.
    /// </summary>
    public static string NotDeleted(int count) =>
        count == 1 ? "One conversation couldn't be deleted." : $"{count} conversations couldn't be deleted.";

    /// <summary>
    /// Plain concatenation; a null title yields just "Found: ".
    /// </summary>
    public static string Found(string title) => "Found: " + title;
    /// <summary>
    /// Formats through the {0} placeholder in TaskOnMachineFallback. "Mac" gives "A task on Mac".
    /// Braces inside the machine name are not parsed, and null becomes an empty string.
    /// </summary>
    public static string TaskOnMachine(string machine) => string.Format(TaskOnMachineFallback, machine);
    /// <summary>
    /// The three machine helpers below concatenate the name as given. A null name leaves an empty
    /// gap rather than throwing.
    /// </summary>
    public static string SentToMachine(string machine) => "Sent to " + machine + " · working out a plan…";
    public static string WaitingToLetItWork(string machine) => "Waiting for you to let it work — here or on " + machine;
    public static string NeedsYourOk(string machine) => "Needs your OK — here or on " + machine;
    /// <summary>
    /// No range checks. StepOf(2, 5, "Searching") gives "Step 2 of 5: Searching", and a step above
    /// the total prints as is.
    /// </summary>
    public static string StepOf(int step, int total, string activity) => $"Step {step} of {total}: {activity}";
    public static string FinishedOn(string machine) => "Finished on " + machine;
    public static string StillRunningOn(string machine) => "Still running on " + machine + " — check there";
    /// <summary>
    /// Compact progress: StepCount(3, 7) gives "3/7".
    /// </summary>
    public static string StepCount(int done, int total) => $"{done}/{total}";
    /// <summary>
    /// Elapsed duration with no "ago". ElapsedMinutes(12) gives "12m".
    /// </summary>
    public static string ElapsedMinutes(int minutes) => $"{minutes}m";
    /// <summary>
    /// Each relative-time helper only adds a suffix. The caller chooses the unit and rounds the
    /// value. Minutes use "m" and months use "mo", so MinutesAgo(3) is "3m ago" and MonthsAgo(3) is
    /// "3mo ago".
    /// </summary>
    public static string MinutesAgo(int minutes) => $"{minutes}m ago";
    public static string HoursAgo(int hours) => $"{hours}h ago";
    public static string DaysAgo(int days) => $"{days}d ago";
    public static string WeeksAgo(int weeks) => $"{weeks}w ago";
    public static string MonthsAgo(int months) => $"{months}mo ago";
    public static string YearsAgo(int years) => $"{years}y ago";
}
