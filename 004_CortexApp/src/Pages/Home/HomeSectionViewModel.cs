using System.Collections.ObjectModel;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Home;

/// <summary>One of Home's feature sections: its header, its rows, and the way to see all of them.</summary>
public sealed class HomeSectionViewModel<TRow> : ObservableObject where TRow : class
{
    public HomeSectionViewModel(string? rebrandHeader, Action seeAll)
    {
        RebrandHeader = rebrandHeader;
        SeeAllCommand = new RelayCommand(seeAll);
    }

    /// <summary>The section's header; null when the section goes without one.</summary>
    public string? RebrandHeader { get; }

    public ObservableCollection<TRow> Rows { get; } = new();

    public RelayCommand SeeAllCommand { get; }

    /// <summary>Shows these rows, leaving the collection alone when they are the same by value.</summary>
    public void Show(IReadOnlyList<TRow> rows)
    {
        if (rows.SequenceEqual(Rows)) return;
        Rows.Clear();
        foreach (var row in rows) Rows.Add(row);
    }
}
