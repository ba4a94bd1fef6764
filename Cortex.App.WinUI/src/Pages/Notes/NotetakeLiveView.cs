/*
 * Builds the live session screen in code and keeps it in step with a NotetakeViewModel. The
 * constructor wires the consent buttons to the view model's commands, binds the transcript list to
 * the CallViewModel's Transcript, and routes Ask, Enter and Stop back to the view model. Every
 * view model property change ends in Reflect, which rewrites every text and visibility from the
 * current state, whichever property changed. The view follows the view model only while it is
 * loaded, and changes raised off the UI thread are first queued onto its DispatcherQueue.
 */
using System.ComponentModel;
using Cortex.App.Island;
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// The notes (or meeting) cover while a session runs: its status and error, the consent it asks for
/// first, what the notes call has heard, a question to ask and the way to stop.
/// </summary>
public sealed class NotetakeLiveView : UserControl
{
    private readonly TextBlock title = new() { FontSize = 28 };
    private readonly TextBlock status = new();
    private readonly TextBlock error = new() { TextWrapping = TextWrapping.Wrap };
    /// <summary>
    /// Shown only while NeedsConsent is true, and the live panel is shown only while it is false,
    /// so Reflect always leaves exactly one of the two visible.
    /// </summary>
    private readonly StackPanel consent = new() { Spacing = 8 };
    private readonly TextBlock consentTitle = new() { FontSize = 20, TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock consentMessage = new() { TextWrapping = TextWrapping.Wrap };
    private readonly Button consentStart = new();
    private readonly StackPanel live = new() { Spacing = 8 };
    private readonly TextBox ask = new() { PlaceholderText = "Ask about this meeting", MinWidth = 320 };

    public NotetakeLiveView(NotetakeViewModel viewModel, CallViewModel call, IslandMeetingViewModel? island = null)
    {
        ViewModel = viewModel;
        Call = call;
        Island = island;

        consentStart.Command = viewModel.ConsentStartCommand;
        consent.Children.Add(consentTitle);
        consent.Children.Add(consentMessage);
        consent.Children.Add(new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8,
            Children = { consentStart, new Button { Content = "Cancel", Command = viewModel.ConsentCancelCommand } },
        });

        // The list follows call.Transcript itself and shows each entry's Text. Selection is off,
        // so clicking a line does nothing.
        var transcript = new ListView
        {
            ItemsSource = call.Transcript,
            DisplayMemberPath = nameof(TranscriptEntry.Text),
            SelectionMode = ListViewSelectionMode.None,
            MaxHeight = 480,
        };
        var send = new Button { Content = "Ask" };
        send.Click += (_, _) => Ask();
        ask.KeyDown += (_, e) =>
        {
            // Enter sends the question like the Ask button does. Marking the key handled stops the
            // TextBox from handling it any further.
            if (e.Key == global::Windows.System.VirtualKey.Enter)
            {
                e.Handled = true;
                Ask();
            }
        };
        var stop = new Button { Content = "Stop" };
        // EndAsync(true) is started and its task discarded, so the click returns at once; what it
        // changes reaches the screen through the view model's property changes.
        stop.Click += (_, _) => _ = ViewModel.EndAsync(true);
        live.Children.Add(transcript);
        live.Children.Add(new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Children = { ask, send } });
        live.Children.Add(stop);

        var body = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        body.Children.Add(title);
        body.Children.Add(status);
        body.Children.Add(error);
        body.Children.Add(consent);
        body.Children.Add(live);
        Content = new ScrollViewer { Content = body };

        Loaded += (_, _) =>
        {
            // Removing before adding keeps a single subscription when the control is loaded again,
            // so one change never runs Reflect twice.
            ViewModel.PropertyChanged -= OnChanged;
            ViewModel.PropertyChanged += OnChanged;
            Reflect();
        };
        Unloaded += (_, _) =>
        {
            // Unloaded can arrive after the control has already been loaded again. Checking
            // IsLoaded keeps that late event from dropping the subscription of a view that is
            // still shown.
            if (!IsLoaded)
            {
                ViewModel.PropertyChanged -= OnChanged;
            }
        };
        // Fills every field from the current state before the first Loaded, so the view is never
        // shown blank.
        Reflect();
    }

    public NotetakeViewModel ViewModel { get; }

    public CallViewModel Call { get; }

    public IslandMeetingViewModel? Island { get; }

    private void Ask()
    {
        // Trimming means whitespace-only input sends nothing, and "  hi " is sent as "hi". The box
        // is cleared only after the text has gone to the view model.
        var text = ask.Text.Trim();
        if (text.Length == 0)
        {
            return;
        }
        ViewModel.Ask(text);
        ask.Text = "";
    }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        // PropertyChanged may be raised on any thread. Off the UI thread, Reflect is queued onto
        // the dispatcher instead of touching controls directly.
        if (!DispatcherQueue.HasThreadAccess)
        {
            DispatcherQueue.TryEnqueue(Reflect);
            return;
        }
        Reflect();
    }

    private void Reflect()
    {
        var vm = ViewModel;
        title.Text = vm.Title;
        status.Text = vm.StatusLabel;
        error.Text = vm.Error ?? "";
        error.Visibility = vm.HasError ? Visibility.Visible : Visibility.Collapsed;
        consentTitle.Text = vm.ConsentTitle;
        consentMessage.Text = vm.ConsentMessage;
        consentStart.Content = vm.ConsentStartLabel;
        consent.Visibility = vm.NeedsConsent ? Visibility.Visible : Visibility.Collapsed;
        live.Visibility = vm.NeedsConsent ? Visibility.Collapsed : Visibility.Visible;
        ask.Visibility = vm.IsMeeting ? Visibility.Visible : Visibility.Collapsed;
    }
}
