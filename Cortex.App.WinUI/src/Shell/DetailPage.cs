using System.ComponentModel;
using Cortex.App.Pages.Details;
using Cortex.App.Pages.Notes;
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// <summary>The detail the shell has open (a note, a call, a job) under a way back to where it opened from.</summary>
public sealed class DetailPage : UserControl
{
    private readonly ContentControl detail = new()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch,
        VerticalContentAlignment = VerticalAlignment.Stretch,
        IsTabStop = false,
    };
    private object? shown;

    public DetailPage(ShellViewModel shell)
    {
        Shell = shell;
        var root = new Grid { Padding = new Thickness(16) };
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        root.Children.Add(new Button { Content = "Back", Command = shell.BackFromDetailCommand, Margin = new Thickness(0, 0, 0, 12) });
        Grid.SetRow(detail, 1);
        root.Children.Add(detail);
        Content = root;

        Loaded += (_, _) =>
        {
            Shell.PropertyChanged -= OnChanged;
            Shell.PropertyChanged += OnChanged;
            Reflect();
        };
        Unloaded += (_, _) =>
        {
            if (!IsLoaded)
            {
                Shell.PropertyChanged -= OnChanged;
                // A detail left for another page stops, and starts again if the page shows it again.
                (shown as DetailsViewModel)?.Stop();
                shown = null;
            }
        };
        Reflect();
    }

    public ShellViewModel Shell { get; }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is not (nameof(ShellViewModel.Detail) or null or ""))
        {
            return;
        }
        if (!DispatcherQueue.HasThreadAccess)
        {
            DispatcherQueue.TryEnqueue(Reflect);
            return;
        }
        Reflect();
    }

    private void Reflect()
    {
        var open = Shell.Detail;
        if (ReferenceEquals(open, shown))
        {
            return;
        }
        (shown as DetailsViewModel)?.Stop();
        shown = open;
        // Each detail the shell's factory builds is shown by its view, and started once it shows.
        detail.Content = open switch
        {
            null => null,
            UIElement view => view,
            NoteDetailViewModel note => new NoteDetailView(note),
            ApprovalsViewModel approval => new ApprovalsView(approval),
            RecordDetailViewModel record => new RecordDetailPanel(record),
            _ => new TextBlock { Text = open.ToString(), TextWrapping = TextWrapping.Wrap },
        };
        (open as DetailsViewModel)?.Start();
    }
}
