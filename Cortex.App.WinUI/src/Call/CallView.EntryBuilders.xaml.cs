using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Cortex.App.Island;
using Cortex.App.Shared;
using Cortex.App.ViewModels;

namespace Cortex.App.Call;

public sealed partial class CallView
{
	/// <summary>
	/// The post-call card for a transcript entry. The entry's title names the card for automation.
	/// Inside it are the notes lists (<see cref="NotesLists"/>, spaced by <see cref="ListsMargin"/>),
	/// the Action Items heading with its text, and the Summary heading with its text. Every value comes
	/// from the entry's payload.
	/// </summary>
	private static CallColumn BuildCallCard(TranscriptEntry entry)
	{
		object? payload = entry.Payload;

		var column = new CallColumn();
		var card = new ContentControl();
		// A null title gives the card an empty automation name.
		AutomationProperties.SetName(card, entry.Title ?? string.Empty);
		column.Children.Add(card);

		// Hiding this panel hides the lists, the action items and the summary together.
		var notes = new StackPanel { Visibility = NotesSummaryShown(payload) };
		card.Content = notes;

		var lists = new ItemsControl { Margin = ListsMargin(payload) };
		// With no lists, the empty ItemsControl is still added, so its margin still spaces the
		// card.
		if (NotesLists(payload) is { } items)
		{
			foreach (IslandMeetingList list in items)
			{
				lists.Items.Add(BuildNotesList(list));
			}
		}
		notes.Children.Add(lists);

		var actionItems = new StackPanel
		{
			Visibility = NotesActionItemsShown(payload),
			Margin = ActionItemsMargin(payload),
		};
		actionItems.Children.Add(new TextBlock { Text = ActionItemsHeading ?? string.Empty });
		actionItems.Children.Add(new TextBlock { Text = NotesActionItems(payload) ?? string.Empty });
		notes.Children.Add(actionItems);

		// The Summary heading and text sit directly in the notes panel, so only NotesSummaryShown
		// decides whether they appear.
		notes.Children.Add(new TextBlock { Text = SummaryHeading ?? string.Empty });
		notes.Children.Add(new TextBlock { Text = NotesSummary(payload) ?? string.Empty });

		return column;
	}

	/// <summary>
	/// One notes list of the card: its heading above its lines.
	/// </summary>
	private static StackPanel BuildNotesList(IslandMeetingList list)
	{
		var panel = new StackPanel();
		panel.Children.Add(new TextBlock { Text = list.Heading ?? string.Empty });
		panel.Children.Add(new TextBlock { Text = list.Lines ?? string.Empty });
		return panel;
	}

	/// <summary>
	/// One transcript entry: the title label, hidden when it has no text (<see cref="Show.IfText"/>),
	/// above the entry's text.
	/// </summary>
	private static CallColumn BuildTranscriptEntry(TranscriptEntry entry)
	{
		var column = new CallColumn();
		column.Children.Add(new TextBlock
		{
			Text = entry.Title ?? string.Empty,
			Visibility = Show.IfText(entry.Title),
		});
		// The text line is always added, even when the title above it is hidden.
		column.Children.Add(new TextBlock { Text = entry.Text ?? string.Empty });
		return column;
	}
}
