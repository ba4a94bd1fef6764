using Cortex.App.Pages.Personalize.NextStep;
using Cortex.App.Pages.Personalize.Tree;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Leaves;

/// The next step of setting up, at the head of the leaf it belongs to: what to do and its action (or "Not now"),
/// the check still running, or the check failing with a retry.
public sealed class NextStepRow : UserControl
{
    private readonly PersonalizeLeaf leaf;
    private readonly TextBlock heading = new() { FontSize = 12, Opacity = 0.7 };
    private readonly TextBlock title = new() { FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, TextWrapping = TextWrapping.WrapWholeWords };
    private readonly TextBlock subtitle = new() { TextWrapping = TextWrapping.WrapWholeWords, Opacity = 0.7 };
    private readonly Button action = new();
    private readonly Button notNow = new();
    private readonly Button retry = new();
    private readonly StackPanel stepPanel = new() { Spacing = 6 };

    public NextStepRow(PersonalizeNextStepViewModel step, PersonalizeLeaf leaf)
    {
        Step = step;
        this.leaf = leaf;
        action.Command = step.ActionCommand;
        notNow.Command = step.NotNowCommand;
        retry.Command = step.RetryCommand;
        stepPanel.Children.Add(title);
        stepPanel.Children.Add(subtitle);
        stepPanel.Children.Add(new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Children = { action, notNow } });
        Content = new StackPanel { Spacing = 6, Margin = new Thickness(0, 0, 0, 16), Children = { heading, stepPanel, retry } };
        Loaded += (_, _) =>
        {
            step.PropertyChanged -= OnStepChanged;
            step.PropertyChanged += OnStepChanged;
            Show();
        };
        Unloaded += (_, _) => step.PropertyChanged -= OnStepChanged;
        Show();
    }

    public PersonalizeNextStepViewModel Step { get; }

    /// The row for a leaf, when this run has a next step to show; null otherwise.
    public static NextStepRow? For(PersonalizeTreeViewModel tree, PersonalizeLeaf leaf) =>
        tree.NextStep is { } step ? new NextStepRow(step, leaf) : null;

    private void OnStepChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => Show();

    private void Show()
    {
        // The row shows on the leaf the step's page names (checking and failing show on You).
        Visibility = Step.Page == leaf ? Visibility.Visible : Visibility.Collapsed;
        heading.Text = Step.Heading;
        title.Text = Step.HasStep ? Step.Title : Step.IsChecking ? Step.CheckingText : Step.IsFailed ? Step.FailedText : string.Empty;
        subtitle.Text = Step.HasStep ? Step.Subtitle : string.Empty;
        subtitle.Visibility = Step.HasStep ? Visibility.Visible : Visibility.Collapsed;
        action.Content = Step.ActionLabel;
        notNow.Content = Step.NotNowLabel;
        action.Visibility = notNow.Visibility = Step.HasStep ? Visibility.Visible : Visibility.Collapsed;
        retry.Content = Step.RetryLabel;
        retry.Visibility = Step.IsFailed ? Visibility.Visible : Visibility.Collapsed;
    }
}
