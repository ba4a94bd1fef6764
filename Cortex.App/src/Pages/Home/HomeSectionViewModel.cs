using System.Collections.ObjectModel;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Home;

/// <summary>One of Home's feature sections: its header, its rows, and the way to see all of them.</summary>
public sealed class HomeSectionViewModel<TRow> : ObservableObject where TRow : class
{
    private readonly bool hideWhenEmpty;
    private readonly bool offersSeeAll;

    /// <param name="seeAll">Opens the page that holds all the rows; null where no page does.</param>
    /// <param name="hideWhenEmpty">Whether the section hides while it has no rows (<see cref="HomeSections.Mode"/>).</param>
    public HomeSectionViewModel(string? rebrandHeader, Action? seeAll, bool hideWhenEmpty = false)
    {
        this.hideWhenEmpty = hideWhenEmpty;
        RebrandHeader = rebrandHeader;
        offersSeeAll = seeAll is not null;
        SeeAllCommand = new RelayCommand(seeAll ?? (() => { }));
    }

    /// <summary>The section's header; null when the section goes without one.</summary>
    public string? RebrandHeader { get; }

    public ObservableCollection<TRow> Rows { get; } = new();

    public RelayCommand SeeAllCommand { get; }

    /// <summary>Whether the section shows, by <see cref="HomeSections.Mode"/>.</summary>
    public bool IsVisible => HomeSections.Mode(false, Rows.Count, null, hideWhenEmpty) != HomeSectionMode.Hidden;

    public bool IsEmpty => Rows.Count == 0;

    /// <summary>See all is offered once the section has rows, where a page holds them all.</summary>
    public bool ShowsSeeAll => offersSeeAll && Rows.Count > 0;

    /// <summary>Shows these rows, leaving the collection alone when they are the same by value.</summary>
    public void Show(IReadOnlyList<TRow> rows)
    {
        if (rows.SequenceEqual(Rows)) return;
        Rows.Clear();
        foreach (var row in rows) Rows.Add(row);
        RaiseCounts();
    }

    /// <summary>Takes one row out of the section.</summary>
    public void Remove(TRow row)
    {
        if (Rows.Remove(row)) RaiseCounts();
    }

    private void RaiseCounts()
    {
        Raise(nameof(IsVisible));
        Raise(nameof(IsEmpty));
        Raise(nameof(ShowsSeeAll));
    }
}
