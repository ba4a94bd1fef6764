/*
 * Shows the shell's run history as selectable, wrapping text lines, under buttons that run the
 * shell's task-sheet and desktop-task commands. Reflect is called only on Loaded, so lines added
 * while the page stays shown appear the next time it loads.
 */
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// <summary>
/// The past desktop-control runs: the shell's run history, read again each time the page is shown, and the task
/// sheet, which holds the latest run and its steps.
/// </summary>
public sealed class PastRunsPage : UserControl
{
    private readonly ItemsControl runs = new();
    private readonly TextBlock empty = new() { Text = "No desktop task has run yet.", TextWrapping = TextWrapping.Wrap };

    public PastRunsPage(ShellViewModel shell)
    {
        Shell = shell;
        var body = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        body.Children.Add(new TextBlock { Text = "Past runs", FontSize = 28 });
        body.Children.Add(new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8,
            Children =
            {
                new Button { Content = "Show the task sheet", Command = shell.OpenPastRunsCommand },
                new Button { Content = "Start a desktop task", Command = shell.OpenDesktopTaskCommand },
            },
        });
        body.Children.Add(empty);
        body.Children.Add(runs);
        Content = new ScrollViewer { Content = body };
        Loaded += (_, _) => Reflect();
    }

    private void Reflect()
    {
        var lines = Shell.RunHistory.Lines;
        // Each pass builds a new list of new TextBlocks, so three history lines give three blocks
        // and the previous ones are dropped.
        runs.ItemsSource = lines.Select(line => new TextBlock { Text = line, TextWrapping = TextWrapping.Wrap, IsTextSelectionEnabled = true }).ToList();
        // The notice shows only when the history has no lines.
        empty.Visibility = lines.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    public ShellViewModel Shell { get; }
}
