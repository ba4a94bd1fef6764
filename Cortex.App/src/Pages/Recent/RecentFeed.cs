using System.Collections;
using Cortex.App.Shared;
using Cortex.Core.Features;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.CallHistory.Slices;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Recent;

/// <summary>Which section of Recent a row belongs to — the page groups the same rows differently under a short query.</summary>
public enum RecentSection
{
    InProgress,
    Unread,
    History,
}

/// <summary>The row's small status mark, or none — flat typographic rows carry no control-like chrome.</summary>
public enum RecentDot
{
    None,
    Pulse,
    Faded,
    Warning,
    Priority,
}

/// <summary>What a row taps into. <see cref="Meeting"/> is the Notetake entry.</summary>
public enum RecentKind
{
    Job,
    Briefing,
    Call,
    Meeting,
}

/// <summary>The page's queried-use state, derived once — never a bool grid read in the markup.</summary>
public enum RecentSearchState
{
    /// <summary>Not searching — the normal grouped feed.</summary>
    Off,

    /// <summary>Query set, rows match, a history query is still in flight ("Searching…" overlaid on stale rows).</summary>
    Refreshing,

    /// <summary>Query set, rows match, history looks complete.</summary>
    Results,

    /// <summary>Query set, the first history query still in flight, nothing local to show.</summary>
    Spinner,

    /// <summary>Query set, nothing local matches, history looks complete.</summary>
    NoMatches,
}

/// <summary>
/// One flat row of the Recent feed: every section × kind already shaped into this one slice-neutral projection, so a
/// later slice adds rows without restructuring anything. Presentational only — no render call lives here.
/// </summary>
public sealed record RecentRow
{
    public required RecentKind Kind { get; init; }
    public required string Id { get; init; }
    public required RecentSection Section { get; init; }
    public required string Title { get; init; }

    /// <summary>Dims the title (that of a job still running).</summary>
    public bool TitleDimmed { get; init; }

    public string? Subtitle { get; init; }

    /// <summary><c>Subtitle</c> is a job's current step, so it renders in the accent colour with a chevron.</summary>
    public bool SubtitleIsStep { get; init; }

    /// <summary>The right-aligned status: elapsed time, "pending", or "failed".</summary>
    public string? Trailing { get; init; }
    public Tone TrailingTone { get; init; }

    /// <summary>The running job's step count, e.g. "2/5" (settled steps of total). <c>null</c> when there isn't one.</summary>
    public string? StepCount { get; init; }

    public RecentDot Dot { get; init; }
    public Tone DotTone { get; init; }
    public bool IsUnread { get; init; }

    /// <summary>A kind-specific unicode glyph.</summary>
    public required string Glyph { get; init; }
    public Tone GlyphTone { get; init; }

    /// <summary>Which timestamp varies by kind. Drives the feed order.</summary>
    public DateTimeOffset SortTime { get; init; }
}

/// <summary>The three row lists, each newest-first and ready to flatten into the feed.</summary>
public sealed record RecentFeedRows(
    IReadOnlyList<RecentRow> InProgress, IReadOnlyList<RecentRow> Unread, IReadOnlyList<RecentRow> History);

/// <summary>
/// A time-grouped call-history bucket, for the Recent page's History section. <see cref="Title"/> is one of "Today",
/// "Yesterday", "Earlier this week", "Earlier".
/// </summary>
public sealed record CallSection(string Title, IReadOnlyList<CallRecord> Records);

/// <summary>
/// One Notetake meeting lifted into the Recent projection alongside jobs and briefings. A live meeting is
/// <c>InProgress</c> with the elapsed clock (<c>IsLive</c>); a kept one is <c>History</c> with its age.
/// </summary>
public sealed record RecentMeeting(
    string Id, string Title, string? Subtitle, DateTimeOffset StartedAt, bool IsLive, string? Summary);

/// <summary>
/// The Recent feed projection: pure row-building, filtering and badge logic — no I/O, no components — so every
/// branch is unit-testable without a host.
/// </summary>
public static class RecentFeed
{
    /// <summary>
    /// Builds the three section row lists from the jobs query, launcher, and call-detail queries (all
    /// observational). <paramref name="zone"/> defaults to <see cref="TimeZoneInfo.Local"/>; tests pass an
    /// explicit zone.
    /// </summary>
    public static RecentFeedRows Build(
        ResearchJobsState jobs, BriefingState briefings, IReadOnlyList<CallRecord> calls,
        DateTimeOffset now, TimeZoneInfo? zone = null, string? pendingBriefJobId = null,
        IReadOnlyList<RecentMeeting>? meetings = null)
    {
        var briefingEntries = BriefingEntries(briefings);
        // Includes the latest brief's job and any pointer job for a listed briefing. Every job
        // section filters on it, so a brief shows once as a briefing row, never again as a job
        // row.
        var hiddenJobIds = BriefingJobIds(jobs, briefings, briefingEntries);
        var meetingList = meetings ?? [];

        // This list is never re-sorted. Rows stay in concatenation order: active jobs, running
        // scheduled jobs, the pending brief's job, then live meetings.
        var inProgress = InProgressJobs(jobs, pendingBriefJobId)
            .Where(job => !hiddenJobIds.Contains(job.Id))
            .Select(job => JobRow(job, RecentSection.InProgress, now))
            .Concat(meetingList.Where(meeting => meeting.IsLive).Select(meeting => MeetingRow(meeting, now, zone)))
            .ToList();

        // Only briefings that are Ready and unread land here, so a failed briefing is never an
        // Unread row.
        var unread = ResearchJobCollections.UnreadResults(jobs.Jobs)
            .Where(job => !hiddenJobIds.Contains(job.Id))
            .Select(job => JobRow(job, RecentSection.Unread, now))
            .Concat(briefingEntries.Where(IsDeliveredUnread).Select(entry => BriefingRow(entry, RecentSection.Unread, now)))
            .OrderByDescending(row => row.SortTime)
            .ToList();

        // Kept meetings sort together with every other history row here (a live one renders in the in-progress
        // section above) — this is why they flow through this ONE list rather than being appended after it.
        var history = ResearchJobCollections.ReadHistory(jobs.Jobs)
            .Where(job => !hiddenJobIds.Contains(job.Id))
            .Select(job => JobRow(job, RecentSection.History, now))
            .Concat(briefingEntries
                .Where(entry => IsDelivered(entry) && !IsDeliveredUnread(entry))
                .Select(entry => BriefingRow(entry, RecentSection.History, now)))
            .Concat(calls.Where(call => call.Entries.Count > 0).Select(call => CallRow(call, now, zone)))
            .Concat(meetingList.Where(meeting => !meeting.IsLive).Select(meeting => MeetingRow(meeting, now, zone)))
            .OrderByDescending(row => row.SortTime)
            .ToList();

        return new RecentFeedRows(inProgress, unread, history);
    }

    /// <summary>
    /// The launcher's recent Notetake sessions plus its kept local meetings, as one flat <see cref="RecentMeeting"/>
    /// list — a pure mapping, the same pattern as <see cref="BriefingEntries"/>. A session with no parseable timestamp
    /// drops out. A kept meeting is filtered here by its notes-side owner stamp, so a locally ignored note never
    /// reaches the feed (Notetake owns the predicate).
    /// </summary>
    public static IReadOnlyList<RecentMeeting> MeetingsOf(
        IEnumerable<NotetakeSessionSummary> sessions, IEnumerable<LocalMeeting> kept, string? owner)
    {
        // MeetingOf returns null for an unplaceable session; OfType drops those nulls.
        var completed = sessions.Select(MeetingOf).OfType<RecentMeeting>();
        var local = kept.Where(meeting => LocalMeetingNote.Listed(meeting, owner)).Select(KeptMeeting);
        return completed.Concat(local).ToList();
    }

    /// <summary>
    /// Filters the already-fetched <see cref="RecentMeeting"/> list client-side — title or summary, trimmed,
    /// case-insensitive. An empty query returns the list as it is.
    /// </summary>
    public static IReadOnlyList<RecentMeeting> MeetingsMatching(IReadOnlyList<RecentMeeting> meetings, string query)
    {
        // An empty or whitespace-only query returns the same list instance, unfiltered.
        var text = query.Trim();
        if (text.Length == 0)
            return meetings;

        return meetings
            .Where(meeting => meeting.Title.Contains(text, StringComparison.OrdinalIgnoreCase)
                || (meeting.Summary?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false))
            .ToList();
    }

    // A session as a meeting: placed at its start (or, failing that, its end), live until it has ended, with its
    // summary as the subtitle only when the session carries its own title.
    private static RecentMeeting? MeetingOf(NotetakeSessionSummary session)
    {
        // StartedAt wins when it parses; EndedAt only places a session whose start is missing or
        // unparseable.
        var date = WireTimestamp.Parse(session.StartedAt) ?? WireTimestamp.Parse(session.EndedAt);
        if (date is not DateTimeOffset startedAt)
            return null; // can't place it without SOME timestamp — no StartedAt and no EndedAt

        // Live needs both an absent EndedAt and a status other than "ended", "completed" or
        // "failed". Either signal alone ends it. The status comparison is case-sensitive.
        var isLive = session.EndedAt is null && session.Status is not ("ended" or "completed" or "failed");
        var summary = Trimmed(session.FinalSummary ?? session.RollingSummary);
        // Without its own title the session gets no subtitle, but the summary is still kept for
        // search matching.
        var subtitle = string.IsNullOrEmpty(session.Title) ? null : summary;
        return new RecentMeeting(session.Id, session.DisplayTitle, subtitle, startedAt, isLive, summary);
    }

    private static RecentMeeting KeptMeeting(LocalMeeting meeting)
    {
        // A kept meeting uses its summary as both subtitle and search text, and is never live.
        var summary = Trimmed(meeting.Notes?.Summary);
        return new RecentMeeting(
            LocalMeetingNote.NoteId(meeting),
            LocalMeetingMarkdown.Title(meeting),
            summary,
            meeting.StartedAt,
            false,
            summary);
    }

    private static string? Trimmed(string? text)
    {
        var trimmed = text?.Trim();
        // Whitespace-only text becomes null, so it can't render as a blank subtitle.
        return trimmed is { Length: > 0 } ? trimmed : null;
    }

    /// <summary>
    /// The tab-icon badge value: unread job results plus briefing entries the Briefing surface hasn't seen. A
    /// briefing whose job is already counted as an unread result isn't counted twice.
    /// </summary>
    public static int UnreadCount(ResearchJobsState jobs, BriefingState briefings)
    {
        var unreadJobIds = jobs.Jobs
            .Where(job => job.IsUnreadResult)
            .Select(job => job.Id)
            .ToHashSet();
        // A ready, unread briefing is counted only when no job can be resolved for it, or its job
        // isn't already an unread result. The job half of the total comes from UnreadBadgeCount;
        // the id set only serves this dedupe.
        var unreadBriefings = BriefingEntries(briefings)
            .Count(entry => IsDeliveredUnread(entry)
                && (JobIdOf(jobs, briefings, entry.Id) is not { } jobId || !unreadJobIds.Contains(jobId)));
        return jobs.UnreadBadgeCount + unreadBriefings;
    }

    /// <summary>The single unread/pending number on the Recent tab icon: approvals plus <see cref="UnreadCount"/>.</summary>
    public static int BadgeCount(int pendingApprovals, ResearchJobsState jobs, BriefingState briefings)
        => pendingApprovals + UnreadCount(jobs, briefings);

    /// <summary>
    /// The briefing history, with the latest brief folded in when the history listing hasn't caught up with it
    /// yet (this dedupes by id rather than blindly adding it).
    /// </summary>
    public static IReadOnlyList<BriefingListEntry> BriefingEntries(BriefingState briefings)
    {
        var entries = briefings.History.ToList();
        var latest = briefings.Latest;
        // The latest brief is appended only when its id is missing from History. The order of
        // entries doesn't matter, since every consumer sorts or counts.
        if (latest is not null && entries.All(entry => entry.Id != latest.Id))
        {
            entries.Add(new BriefingListEntry(
                latest.Id, latest.BriefingDate, latest.SlotKey, latest.Status, latest.GeneratedAt,
                latest.Items?.Count ?? 0, latest.Summary, latest.ViewedAt,
                latest.Items is { Count: > 0 }
                    ? latest.Items.MinBy(item => Cortex.Core.Features.Briefing.Briefing.PriorityRank(item.Priority)).Priority
                    : null));
        }
        return entries;
    }

    /// <summary>"Morning briefing"/"Evening briefing", falling back to plain "Briefing".</summary>
    public static string SlotLabel(string slotKey) => slotKey.ToLowerInvariant() switch
    {
        "morning" => "Morning briefing",
        "evening" => "Evening briefing",
        _ => "Briefing",
    };

    /// <summary>The dot colour for a row's priority (the same Critical/High/Normal mapping the rest of the
    /// app uses) — tertiary for a missing/<c>NoAction</c> priority.</summary>
    public static Tone PriorityTone(BriefingPriority? priority) => priority switch
    {
        BriefingPriority.Critical => Tone.Danger,
        BriefingPriority.High => Tone.Warning,
        BriefingPriority.Normal => Tone.Accent,
        _ => Tone.Tertiary,
    };

    /// <summary>The trailing elapsed/status line and its colour for a job row — exposed for other callers too.</summary>
    public static (string Text, Tone Tone) JobTrailing(ResearchJob job, DateTimeOffset now)
    {
        // The checks run in a fixed order and the first matching state wins. Any status none of
        // them covers shows its raw Status string.
        if (job.IsRunning)
            return (RelativeTime.Elapsed(job.StartDate, now), Tone.Secondary);
        if (job.IsWaitingApproval)
            return ("pending", Tone.Warning);
        // A done job without a CompletedDate shows its age from StartDate.
        if (job.IsDone)
            return (RelativeTime.Ago(job.CompletedDate ?? job.StartDate, now), Tone.Secondary);
        if (job.IsCancelled)
            return ("cancelled", Tone.Secondary);
        if (job.IsUnconfirmed)
            return ("unconfirmed", Tone.Secondary);
        if (job.IsError)
            return ("failed", Tone.Secondary);
        return (job.Status, Tone.Secondary);
    }

    /// <summary>
    /// The job's "2/5"-style step count — counts only settled steps (done or error) against the total.
    /// <c>null</c> when there are no steps at all.
    /// </summary>
    public static string? JobStepCount(ResearchJob job)
    {
        var steps = job.Steps;
        // A null or empty step list yields no count rather than "0/0".
        if (steps is not { Count: > 0 })
            return null;

        // Only "done" and "error" steps count as settled. With 5 steps, 2 done, 1 error and 1
        // running, this gives "3/5".
        var finished = steps.Count(step => step.Status is "done" or "error");
        return RecentText.StepCount(finished, steps.Count);
    }

    /// <summary>The job row's small status dot: a pulsing dot while running, a warning dot while waiting on
    /// approval, a faded dot for an unread result, none otherwise.</summary>
    public static RecentDot JobDot(ResearchJob job)
    {
        // Running outranks waiting-on-approval, which outranks an unread result.
        if (job.IsRunning)
            return RecentDot.Pulse;
        if (job.IsWaitingApproval)
            return RecentDot.Warning;
        if (job.IsUnreadResult)
            return RecentDot.Faded;
        return RecentDot.None;
    }

    /// <summary>A call-history row's unicode glyph — an error x for a record whose status is "error", else one
    /// glyph for incoming, one for outgoing and one for anything else.</summary>
    public static string CallGlyph(CallRecord call) => call.Status == "error"
        ? "\uE7BA" // error X
        : call.Kind switch
        {
            CallRecordKind.Incoming => "\uE945", // Right (arrow)
            CallRecordKind.Outgoing => "\uE721", // Up-right (arrow)
            _ => "\uE9E9", // Spark (casting)
        };

    /// <summary>
    /// A job's flat <see cref="RecentRow"/> in the History section — the row the active-jobs inline card renders, so
    /// the one tap opens the same bottom sheet.
    /// </summary>
    public static RecentRow JobCard(ResearchJob job, DateTimeOffset now)
        => JobRow(job, RecentSection.History, now);

    /// <summary>A unicode glyph by job type: mail for orders, inquiries and phone calls, news for briefs, a sun for
    /// the weather brief, a wall clock for watches, chat for a text send, a pulse for computer tasks — an arrow for
    /// anything else.</summary>
    public static string JobGlyph(string type) => type switch
    {
        "order" or "inquiry" or "phone_call" => "\uE717", // Mail
        "daily_briefing" or "morning_brief" => "\uE706", // News
        "weather_brief" => "\uE753", // Wi-fi sunny
        "local_news_brief" or "hackernews_brief" => "\uE8A5", // News
        "watch" => "\uE890", // Clock wall
        "send_text" => "\uE8BD", // Chat
        "computer_task" => "\uE770", // Pulse
        // "search_web" / "unknown" / anything unrecognised.
        _ => "\uE721", // Arrow
    };

    /// <summary>
    /// Buckets by calendar day — "Today", "Yesterday", "Earlier this week" (the last 7 days), "Earlier"
    /// (everything else), dropping any empty bucket. Exposed so a caller can check which bucket a call lands in
    /// against a fixed <c>now</c> and zone.
    /// </summary>
    public static IReadOnlyList<CallSection> RecencySections(
        IEnumerable<CallRecord> records, DateTimeOffset now, TimeZoneInfo? zone = null)
    {
        var tz = zone ?? TimeZoneInfo.Local;
        var today = TimeZoneInfo.ConvertTime(now, tz).Date;
        // weekAgo is the instant exactly 7×24h before now, not a calendar boundary, while today is
        // a calendar date in the zone. With now on Wednesday at 10:00, a call the previous
        // Wednesday at 11:00 lands in "Earlier this week" and one at 09:00 lands in "Earlier".
        var weekAgo = now.AddDays(-7);

        var buckets = new[]
        {
            (Title: "Today", Items: new List<CallRecord>()),
            (Title: "Yesterday", Items: new List<CallRecord>()),
            (Title: "Earlier this week", Items: new List<CallRecord>()),
            (Title: "Earlier", Items: new List<CallRecord>()),
        };

        foreach (var record in records)
        {
            var day = TimeZoneInfo.ConvertTime(record.StartTime, tz).Date;
            // The checks run in order: calendar today, then calendar yesterday (both in the zone),
            // then the 7-day instant cutoff. A record dated after today fails the first two but
            // passes the cutoff, so it lands in "Earlier this week".
            var index = day == today ? 0
                : day == today.AddDays(-1) ? 1
                : record.StartTime >= weekAgo ? 2
                : 3;
            // Records keep their input order within a bucket; nothing here sorts them.
            buckets[index].Items.Add(record);
        }

        // Empty buckets are dropped, so empty input yields an empty list rather than four empty
        // sections.
        return buckets
            .Where(bucket => bucket.Items.Count > 0)
            .Select(bucket => new CallSection(bucket.Title, bucket.Items))
            .ToList();
    }

    /// <summary>
    /// The single flat list the page lays out: approvals (verbatim, the lane cards) followed by the three non-empty
    /// sections, each under its header, <see cref="RecentGap"/> derived from what actually precedes the header, the
    /// History header carrying the refreshing status, and a footer when more terminal rows can be paged in.
    /// </summary>
    public static IReadOnlyList<object> Flatten(
        IEnumerable<object> approvals, RecentFeedRows rows, bool refreshingHistory, bool hasMore)
    {
        var feed = new List<object>(approvals);
        void Append(string title, IReadOnlyList<RecentRow> section, bool refreshing)
        {
            if (section.Count == 0)
                return;

            // With nothing before it the header gets Open, after a row or header it gets Group,
            // and after anything else (such as an approval card) it gets Section.
            var gap = feed.Count == 0 ? RecentGap.Open : feed[^1] is RecentRow or RecentHeader ? RecentGap.Group : RecentGap.Section;
            feed.Add(new RecentHeader(title, gap, refreshing));
            feed.AddRange(section);
        }
        Append("in progress", rows.InProgress, false);
        Append("unread", rows.Unread, false);
        Append("history", rows.History, refreshingHistory);

        // The footer marks that more terminal rows can be paged in; it is appended after everything else.
        if (hasMore && HasTerminalRows(rows))
            feed.Add(new RecentFooter());

        return feed;
    }

    /// <summary>True when the unread/history lists have at least one row — the trigger for paging in more terminal
    /// rows.</summary>
    public static bool HasTerminalRows(RecentFeedRows rows)
        => rows.Unread.Count > 0 || rows.History.Count > 0;

    /// <summary>
    /// Whether the 1px rule draws above the flat list's entry at <paramref name="index"/>: true when the entry before
    /// it is a <see cref="RecentRow"/>. Position-relative on purpose, not identity-keyed, so it is pure and
    /// unit-testable.
    /// </summary>
    public static bool HasRuleAbove(IReadOnlyList<object> feed, int index)
        => index > 0 && index <= feed.Count && feed[index - 1] is RecentRow;

    /// <summary>
    /// The queried-use state, derived once: not searching, searching with rows while a history query is still in
    /// flight, settled results, a settled empty result, or the first history query still in flight with nothing
    /// to show yet. In-progress rows count as something to show.
    /// </summary>
    public static RecentSearchState SearchState(bool searching, bool inFlight, bool hasTerminalRows, bool hasInProgress)
    {
        if (!searching)
            return RecentSearchState.Off;
        // A query with only in-progress matches still counts as having results, so it shows
        // Refreshing or Results, never Spinner or NoMatches.
        if (!hasTerminalRows && !hasInProgress)
            return inFlight ? RecentSearchState.Spinner : RecentSearchState.NoMatches;
        return inFlight ? RecentSearchState.Refreshing : RecentSearchState.Results;
    }

    /// <summary>
    /// The in-progress jobs: the active ones, plus running scheduled jobs, plus the pending brief's job when it is in
    /// progress but not yet among them.</summary>
    private static IReadOnlyList<ResearchJob> InProgressJobs(ResearchJobsState jobs, string? pendingBriefJobId)
    {
        var active = ResearchJobCollections.ActiveJobs(jobs.InProgressJobs)
            .Concat(jobs.InProgressJobs.Where(job => job.Status == "running" && job.ScheduleId is not null))
            .ToList();
        // The pending brief's job is added only when it sits in InProgressJobs and isn't already
        // listed. An id that matches nothing adds no row.
        if (pendingBriefJobId is not null && active.All(job => job.Id != pendingBriefJobId)
            && jobs.InProgressJobs.FirstOrDefault(job => job.Id == pendingBriefJobId) is { } being)
        {
            active.Add(being);
        }

        return active;
    }

    /// <summary>A job's row — glyph, trailing text and tone, dot, and current-step subtitle, all keyed off job state
    /// and type.</summary>
    private static RecentRow JobRow(ResearchJob job, RecentSection section, DateTimeOffset now)
    {
        var (trailingText, trailingTone) = JobTrailing(job, now);
        // Only a running job shows a current step, taken from its first "running" step. Otherwise
        // the subtitle falls back to SubtitleSource.
        var step = job.IsRunning
            ? job.Steps?.FirstOrDefault(step => step.Status == "running")
            : null;
        var dot = JobDot(job);

        return new RecentRow
        {
            Kind = RecentKind.Job,
            Id = job.Id,
            Section = section,
            Title = job.Label,
            TitleDimmed = job.IsRunning,
            Subtitle = step?.StepName ?? job.SubtitleSource,
            SubtitleIsStep = step is not null,
            Trailing = trailingText,
            TrailingTone = trailingTone,
            StepCount = JobStepCount(job),
            Dot = dot,
            DotTone = dot switch
            {
                RecentDot.Pulse => Tone.Accent,
                RecentDot.Faded => Tone.AccentDim,
                RecentDot.Warning => Tone.Warning,
                _ => Tone.Tertiary,
            },
            IsUnread = job.IsUnreadResult,
            Glyph = JobGlyph(job.Type),
            GlyphTone = job.IsError && !job.IsUnconfirmed ? Tone.Destructive : Tone.Secondary,
            // Running jobs have no terminal timestamp yet, so they sort by when they started until they finish.
            SortTime = job.IsTerminal ? job.CompletedDate ?? job.StartDate : job.StartDate,
        };
    }

    /// <summary>A briefing's row: its slot label, its summary, its age or "failed", and a dot coloured by its top
    /// priority.</summary>
    private static RecentRow BriefingRow(BriefingListEntry entry, RecentSection section, DateTimeOffset now)
    {
        // A briefing without GeneratedDate gets MinValue, so it sorts last in the newest-first
        // lists.
        var generated = entry.GeneratedDate ?? DateTimeOffset.MinValue;
        var isFailed = entry.Status == BriefingStatus.Error;
        return new RecentRow
        {
            Kind = RecentKind.Briefing,
            Id = entry.Id,
            Section = section,
            Title = SlotLabel(entry.SlotKey),
            Subtitle = entry.Summary,
            Trailing = isFailed ? "failed" : RelativeTime.Ago(generated, now),
            TrailingTone = isFailed ? Tone.Destructive : Tone.Secondary,
            Dot = RecentDot.Priority,
            DotTone = PriorityTone(entry.TopPriority),
            IsUnread = entry.IsUnread,
            Glyph = "\uE706", // News (brief)
            GlyphTone = isFailed ? Tone.Destructive : Tone.Secondary,
            SortTime = generated,
        };
    }

    /// <summary>A call's row: the record's heading as the title, its outcome preview as the subtitle (omitted when
    /// empty or identical to the title), a unicode glyph per direction, tertiary age text.</summary>
    public static RecentRow CallRow(CallRecord call, DateTimeOffset now, TimeZoneInfo? zone)
    {
        var title = call.Heading;
        var preview = call.OutcomeSummary;
        return new RecentRow
        {
            Kind = RecentKind.Call,
            Id = call.Id.ToString(),
            Section = RecentSection.History,
            Title = title,
            Subtitle = preview.Length > 0 && preview != title ? preview : null,
            Trailing = RelativeTime.CallAge(call.StartTime, now, zone),
            TrailingTone = Tone.Tertiary,
            Glyph = CallGlyph(call),
            GlyphTone = call.Status == "error" ? Tone.Destructive : Tone.Accent,
            SortTime = call.StartTime,
        };
    }

    /// <summary>A <see cref="RecentMeeting"/>'s flat <see cref="RecentRow"/>: a live one is an in-progress row (pulsing
    /// dot, elapsed clock in secondary); a kept one is a history row (calls-shaped age in tertiary). Glyph 0xE70B is
    /// Microphone. <see cref="RecentRow.SortTime"/> is the meeting's start — when it happened, not how long it's
    /// run.</summary>
    private static RecentRow MeetingRow(RecentMeeting meeting, DateTimeOffset now, TimeZoneInfo? zone)
    {
        return new RecentRow
        {
            Kind = RecentKind.Meeting,
            Id = meeting.Id,
            Section = meeting.IsLive ? RecentSection.InProgress : RecentSection.History,
            Title = meeting.Title,
            Subtitle = meeting.Subtitle,
            Trailing = meeting.IsLive
                ? RelativeTime.Elapsed(meeting.StartedAt, now)
                : RelativeTime.CallAge(meeting.StartedAt, now, zone),
            TrailingTone = meeting.IsLive ? Tone.Secondary : Tone.Tertiary,
            Dot = meeting.IsLive ? RecentDot.Pulse : RecentDot.None,
            Glyph = "\uE70B", // Microphone
            GlyphTone = Tone.Accent,
            SortTime = meeting.StartedAt,
        };
    }

    /// <summary>Delivered (ready) or failed.</summary>
    private static bool IsDelivered(BriefingListEntry entry)
        => entry.Status is BriefingStatus.Ready or BriefingStatus.Error;

    /// <summary>
    /// Error briefings are excluded even when unread, matching the Unread list filter in Build.
    /// </summary>
    private static bool IsDeliveredUnread(BriefingListEntry entry)
        => entry.Status == BriefingStatus.Ready && entry.IsUnread;

    /// <summary>
    /// The ids of every job already represented by one of the page's briefing entries (the latest brief's job, or a
    /// pointer job carrying a listed briefing's id) — those jobs are hidden from the flat job rows so a brief doesn't
    /// appear twice.
    /// </summary>
    private static HashSet<string> BriefingJobIds(
        ResearchJobsState jobs, BriefingState briefings, IReadOnlyList<BriefingListEntry> entries)
    {
        var listedIds = entries.Select(entry => entry.Id).ToHashSet();
        // Both job lists are scanned, so a still-running pointer job is hidden too. A pointer to a
        // briefing that isn't listed leaves its job visible.
        var ids = jobs.Jobs
            .Concat(jobs.InProgressJobs)
            .Where(job => PointedBriefingId(job) is { } id && listedIds.Contains(id))
            .Select(job => job.Id)
            .ToHashSet();
        // The latest brief's job is hidden even when no job carries a pointer to it.
        if (briefings.Latest?.JobId is { } latestJobId)
            ids.Add(latestJobId);
        return ids;
    }

    private static string? JobIdOf(ResearchJobsState jobs, BriefingState briefings, string briefingId)
    {
        // The latest brief's own JobId takes precedence. Otherwise it takes the first job in Jobs
        // (not InProgressJobs) whose result points at this briefing.
        if (briefings.Latest?.Id == briefingId && briefings.Latest.JobId is { } fromLatest)
            return fromLatest;
        return jobs.Jobs.FirstOrDefault(job => PointedBriefingId(job) == briefingId)?.Id;
    }

    /// <summary>The briefing id a <c>daily_briefing</c> job's structured result carries; <c>null</c> for any other
    /// result type.</summary>
    private static string? PointedBriefingId(ResearchJob job)
    {
        // Only a "daily_briefing" result carries a briefing pointer; any other result type never
        // hides or dedupes a job.
        if (job.ResultType != "daily_briefing")
            return null;

        // The chain yields null when there is no structured result or no "briefingId" entry.
        return job.StructuredResult?["briefingId"]?.StringValue;
    }
}
