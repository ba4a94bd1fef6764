/*
 * Draws a PrivacyViewModel as one column that is rebuilt from nothing on each of its property
 * changes, queued onto the UI thread when a change is raised elsewhere. The switches write
 * straight to view model properties. The destructive steps go through commands, and their
 * confirmation rows appear only while the matching Confirming flag is set. Switch and Confirm
 * build the two shapes the page repeats.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Privacy;

/// <summary>
/// The privacy page, built in code: saving transcripts and sharing usage data, each asking before it stops and deletes,
/// the privacy policy, the photo booth's saved photos (cleared after a confirmation, or opened in their folder), and
/// deleting the account after a confirmation.
/// </summary>
public sealed class PrivacyView : UserControl
{
    private readonly StackPanel column = new() { Spacing = 12 };

    public PrivacyView(PrivacyViewModel viewModel)
    {
        ViewModel = viewModel;
        Content = column;
        viewModel.PropertyChanged += OnChanged;
        PersonalizeScreens.HoldWhileShown(this, viewModel);
        Show();
    }

    public PrivacyViewModel ViewModel { get; }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (DispatcherQueue.HasThreadAccess) Show();
        else DispatcherQueue.TryEnqueue(Show);
    }

    private void Show()
    {
        var page = ViewModel;
        // Every change recreates every control, so each switch is a new instance whose IsOn comes
        // from the view model's current value.
        column.Children.Clear();
        column.Children.Add(new TextBlock { Text = page.Title, FontSize = 20 });
        // This switch is disabled while CanToggleSaveTranscripts is false.
        column.Children.Add(Switch("Save transcripts", page.SaveTranscripts, page.CanToggleSaveTranscripts,
            on => page.SaveTranscripts = on));
        // The confirmation row appears just below the switch while ConfirmingStopTranscripts is
        // set. Its answers go through the confirm and cancel commands.
        if (page.ConfirmingStopTranscripts)
            column.Children.Add(Confirm("Stop saving transcripts and delete the saved ones?", "Stop and delete",
                page.ConfirmStopTranscriptsCommand, page.CancelStopTranscriptsCommand));
        if (page.HasTranscriptsError) column.Children.Add(new TextBlock { Text = page.TranscriptsError, TextWrapping = TextWrapping.Wrap });
        // The usage-data switch is always enabled.
        column.Children.Add(Switch("Share usage data", page.ShareUsageData, true, on => page.ShareUsageData = on));
        column.Children.Add(new HyperlinkButton { Content = PersonalizeText.PrivacyPolicy, Command = page.OpenPrivacyPolicyCommand });
        // The booth section, clear confirmation included, is drawn only while ShowsBoothPhotos is
        // true, so that confirmation never shows without the section.
        if (page.ShowsBoothPhotos)
        {
            column.Children.Add(new TextBlock { Text = page.BoothPhotosTitle, FontSize = 16 });
            column.Children.Add(new TextBlock { Text = page.BoothPhotosUsage, TextWrapping = TextWrapping.Wrap });
            column.Children.Add(new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 8,
                Children =
                {
                    new Button { Content = "Clear", Command = page.ClearBoothPhotosCommand },
                    new Button { Content = page.BoothOpenFolderLabel, Command = page.OpenBoothPhotosCommand },
                },
            });
            if (page.ConfirmingClearBooth)
                column.Children.Add(Confirm(page.ClearBoothConfirmTitle + " " + page.ClearBoothConfirmBody, "Clear",
                    page.ConfirmClearBoothCommand, page.CancelClearBoothCommand));
        }
        column.Children.Add(new Button
        {
            Content = page.DeleteAccountLabel,
            Command = page.DeleteAccountCommand,
            IsEnabled = !page.IsDeletingAccount,
        });
        if (page.ConfirmingDeleteAccount)
            column.Children.Add(Confirm("Delete your account and everything the assistant keeps for it?", PersonalizeText.DeleteAccount,
                page.ConfirmDeleteAccountCommand, page.CancelDeleteAccountCommand));
        if (page.HasDeleteAccountError) column.Children.Add(new TextBlock { Text = page.DeleteAccountError, TextWrapping = TextWrapping.Wrap });
    }

    /// <summary>
    /// IsOn is set before the Toggled handler is attached, so building the switch never calls flip.
    /// Only a later toggle writes back.
    /// </summary>
    private static ToggleSwitch Switch(string header, bool on, bool enabled, Action<bool> flip)
    {
        var toggle = new ToggleSwitch { Header = header, IsOn = on, IsEnabled = enabled };
        toggle.Toggled += (_, _) => flip(toggle.IsOn);
        return toggle;
    }

    /// <summary>
    /// The question sits above a Yes button with the caller's label and the command to run, and a
    /// Cancel button with its own command.
    /// </summary>
    private static StackPanel Confirm(string question, string yes, ICommand confirm, ICommand cancel) => new()
    {
        Spacing = 8,
        Children =
        {
            new TextBlock { Text = question, TextWrapping = TextWrapping.Wrap },
            new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 8,
                Children =
                {
                    new Button { Content = yes, Command = confirm },
                    new Button { Content = PersonalizeText.Cancel, Command = cancel },
                },
            },
        },
    };
}
