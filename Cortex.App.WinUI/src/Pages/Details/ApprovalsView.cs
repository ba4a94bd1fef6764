/*
 * Shows an approval's detail by giving the shared record panel a Confirm/Reject row and a callback
 * that refreshes that row from the view model's Card after every change.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Details;

/// <summary>An approval's detail, built in code, with its card's Confirm and Reject while it can still be answered.</summary>
public sealed class ApprovalsView : UserControl
{
    private readonly Button confirm = new();
    private readonly Button reject = new();

    public ApprovalsView(ApprovalsViewModel viewModel)
    {
        ViewModel = viewModel;
        var answers = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        answers.Children.Add(confirm);
        answers.Children.Add(reject);
        Content = new RecordDetailPanel(viewModel, answers, () =>
        {
            var card = ViewModel.Card;
            // A null card or an expired one collapses both buttons.
            answers.Visibility = card is { IsExpired: false } ? Visibility.Visible : Visibility.Collapsed;
            // With no card, the labels and commands become null and are cleared.
            confirm.Content = card?.ConfirmLabel;
            confirm.Command = card?.ConfirmCommand;
            reject.Content = card?.RejectLabel;
            reject.Command = card?.RejectCommand;
        });
    }

    public ApprovalsViewModel ViewModel { get; }
}
