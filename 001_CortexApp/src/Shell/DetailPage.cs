using System.ComponentModel;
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
        shown = open;
        detail.Content = open switch
        {
            null => null,
            UIElement view => view,
            _ => new TextBlock { Text = open.ToString(), TextWrapping = TextWrapping.Wrap },
        };
    }
}
