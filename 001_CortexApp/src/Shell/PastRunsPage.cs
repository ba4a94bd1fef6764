using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// <summary>The past desktop-control runs: the page opens the task sheet, which holds the latest run and its log.</summary>
public sealed class PastRunsPage : UserControl
{
    public PastRunsPage(ShellViewModel shell)
    {
        Shell = shell;
        var body = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        body.Children.Add(new TextBlock { Text = "Past runs", FontSize = 28 });
        body.Children.Add(new TextBlock
        {
            Text = "The task sheet shows the latest desktop task, its steps and its log.",
            TextWrapping = TextWrapping.Wrap,
        });
        body.Children.Add(new Button { Content = "Show the task sheet", Command = shell.OpenPastRunsCommand });
        body.Children.Add(new Button { Content = "Start a desktop task", Command = shell.OpenDesktopTaskCommand });
        Content = body;
    }

    public ShellViewModel Shell { get; }
}
