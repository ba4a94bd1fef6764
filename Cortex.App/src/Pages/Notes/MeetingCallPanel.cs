using System;
using System.Collections.Generic;
using System.Linq;
using Cortex.App.Island;

namespace Cortex.App.Pages.Notes;

/// <summary>What the bubble shows while a call is being taken down.</summary>
public sealed record NotesOnCall(string Title, string Status, bool Recording, string Detail)
{
    /// <summary>Whether the bubble carries any detail to show on hover.</summary>
    public bool HasDetail => !string.IsNullOrEmpty(Detail);

    /// <summary>The status icon to show, or <see langword="null"/> when none applies.</summary>
    public MeetingStatusIcon? Icon { get; init; }

    /// <summary>What the call is running on, when known.</summary>
    public MeetingRunsOn? RunsOn { get; init; }

    /// <summary>
    /// Left false unless an object initializer sets it, since the positional constructor never
    /// touches it. Like every init property here, it takes part in the record's generated equality.
    /// </summary>
    public bool AsksOffline { get; init; }

    /// <summary>The line announced for the bubble; the status unless set otherwise.</summary>
    public string Spoken { get; init; } = Status;
}

/// <summary>The notes taken from a finished call.</summary>
public sealed record NotesCard(string Summary, IReadOnlyList<string> ActionItems)
{
    /// <summary>Whether the card carries a summary at all.</summary>
    public bool HasSummary => Summary.Length > 0;

    /// <summary>Whether the card carries action items at all.</summary>
    public bool HasActionItems => ActionItems.Count > 0;

    /// <summary>Whether the card carries extracted lists at all.</summary>
    public bool HasLists => Lists.Count > 0;
    /// <summary>
    /// Defaults to an empty array, so HasLists, Text and SameAs can read it without a null check
    /// unless an initializer sets null. The record's own equality compares this list by reference,
    /// which is why SameAs compares contents instead. It checks the counts first because Zip stops
    /// at the shorter list.
    /// </summary>
    public IReadOnlyList<IslandMeetingList> Lists { get; init; } = Array.Empty<IslandMeetingList>();

    /// <summary>The heading the summary group carries.</summary>
    public static string SummaryLabel => "Summary".ToLowerInvariant();

    /// <summary>The heading the action items group carries.</summary>
    public static string ActionItemsLabel => "Action items".ToLowerInvariant();

    /// <summary>The action items one per line, each marked with a bullet.</summary>
    public string ActionItemsText => string.Join("\n", ActionItems.Select(item => "• " + item));

    /// <summary>The card as one copyable passage: each group as its heading and body, with blank lines between groups.</summary>
    public string Text => string.Join("\n\n",
        new[] { HasSummary ? "Summary\n" + Summary : null }
            .Concat(Lists.Select(list => list.Heading + "\n" + list.Lines))
            .Append(HasActionItems ? "Action items\n" + ActionItemsText : null)
            .OfType<string>());

    /// <summary>Whether the other card carries the same content, list by list and item by item.</summary>
    public bool SameAs(NotesCard other) =>
        Summary == other.Summary
        && ActionItems.SequenceEqual(other.ActionItems)
        && Lists.Count == other.Lists.Count
        && Lists.Zip(other.Lists).All(pair =>
            pair.First.Heading == pair.Second.Heading
            && pair.First.Items.SequenceEqual(pair.Second.Items));
}
