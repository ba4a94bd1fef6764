using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Details;

/// <summary>
/// The body the record screens share, built in code: the title, when, the summary and the lines, the load's
/// spinner and its problem with Retry. A screen's own controls go under the summary.
/// </summary>
public sealed class RecordDetailPanel : UserControl
{
    private readonly TextBlock title = new() { FontSize = 28, TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock subtitle = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock summary = new() { TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock problem = new() { TextWrapping = TextWrapping.Wrap };
    private readonly Button retry = new() { Content = DetailsText.Retry };
    private readonly ProgressRing spinner = new() { IsActive = true, Width = 20, Height = 20 };
    private readonly StackPanel lines = new() { Spacing = 4 };
    private readonly Action? reflected;

    /// <param name="actions">The screen's own controls, if any.</param>
    /// <param name="reflected">Runs after each change is shown, for the screen's own controls.</param>
    public RecordDetailPanel(RecordDetailViewModel viewModel, UIElement? actions = null, Action? reflected = null)
    {
        ViewModel = viewModel;
        this.reflected = reflected;
        retry.Command = viewModel.RetryCommand;
        var body = new StackPanel { Spacing = 8, Padding = new Thickness(24) };
        foreach (var part in new UIElement?[] { spinner, title, subtitle, problem, retry, summary, actions, lines })
        {
            if (part is not null) body.Children.Add(part);
        }
        Content = new ScrollViewer { Content = body };

        LoadedReflect.Attach(this, viewModel, Reflect);
    }

    public RecordDetailViewModel ViewModel { get; }

    private void Reflect()
    {
        var vm = ViewModel;
        title.Text = vm.Title;
        subtitle.Text = vm.Subtitle;
        subtitle.Visibility = Show.IfText(vm.Subtitle);
        summary.Text = vm.Summary ?? "";
        summary.Visibility = Show.IfText(summary.Text);
        problem.Text = vm.Problem ?? "";
        problem.Visibility = retry.Visibility = Show.IfText(problem.Text);
        spinner.Visibility = vm.IsLoading ? Visibility.Visible : Visibility.Collapsed;
        lines.Children.Clear();
        foreach (var line in vm.Lines)
        {
            lines.Children.Add(new TextBlock { Text = line, TextWrapping = TextWrapping.Wrap });
        }
        reflected?.Invoke();
    }
}
