using System.Collections.ObjectModel;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Home;

/// <summary>
/// One section of the home page: a title, its rows, a line of text and an action.
///
/// <para>Refreshes replace <see cref="Rows"/> only when they differ by value, so an unchanged
/// row keeps its container instead of being torn down and redrawn on every refresh.</para>
/// </summary>
public sealed class TodaySection<TRow> : ObservableObject where TRow : class
{
    private string _line = "";
    private string _actionLabel = "";

    public TodaySection(string title, Action act)
    {
        Title = title;
        ActionCommand = new RelayCommand(act);
    }

    public string Title { get; }

    /// <summary>The section title in upper case, for a small caps label.</summary>
    public string Heading => Title.ToUpperInvariant();

    public ObservableCollection<TRow> Rows { get; } = new();

    public RelayCommand ActionCommand { get; }

    /// <summary>
    /// The section's line of text. Empty when the section has nothing to say.
    /// </summary>
    public string Line
    {
        get => _line;
        private set
        {
            if (Set(ref _line, value)) Raise(nameof(ShowsLine));
        }
    }

    /// <summary>A line is drawn only when there is one to print.</summary>
    public bool ShowsLine => _line.Length > 0;

    /// <summary>The action's word, or empty when no action is offered.</summary>
    public string ActionLabel
    {
        get => _actionLabel;
        private set
        {
            if (Set(ref _actionLabel, value)) Raise(nameof(ShowsAction));
        }
    }

    /// <summary>The action is offered only when it has a word.</summary>
    public bool ShowsAction => _actionLabel.Length > 0;

    /// <summary>True when this section has something worth printing.</summary>
    public bool HasRows => Rows.Count > 0;

    /// <summary>Reconciles this section's shown rows with the given ones by value, so an unchanged row keeps its container across a reshuffle instead of having its prompt torn down and redrawn on every tick.</summary>
    internal void Apply(IReadOnlyList<TRow> rows, string line, string actionLabel)
    {
        // The count is checked first because Zip stops at the shorter list. Rows are compared by
        // position with TRow's own Equals, so a reorder counts as a change. Any difference clears
        // and re-adds every row.
        if (rows.Count != Rows.Count
            || !Enumerable.Zip(rows, Rows).All(pair => Equals(pair.First, pair.Second)))
        {
            Rows.Clear();
            foreach (var row in rows)
            {
                Rows.Add(row);
            }

            // HasRows is computed, so it is raised only when Rows was rebuilt.
            Raise(nameof(HasRows));
        }

        // These are set on every call. Their setters raise only when the value actually changes.
        Line = line;
        ActionLabel = actionLabel;
    }
}
