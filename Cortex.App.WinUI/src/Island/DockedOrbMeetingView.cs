/*
 * Builds a meeting panel in code and keeps it in step with an IslandMeetingViewModel. Setting
 * Meeting moves the PropertyChanged subscription to the new model and redraws. Every change is
 * queued to the control's dispatcher and redrawn in full by Reflect. The question box's text flows
 * both ways with the model's Draft, and equality checks stop the two updates from echoing each
 * other. TakeKeyboard, Escape and Reset let the hosting card drive typing.
 */
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

namespace Cortex.App.Island;

/// <summary>
/// The meeting inside the docked orb's card: its heading and status, what has been said, its summary, and
/// a box to ask a question about it.
/// </summary>
public sealed class DockedOrbMeetingView : UserControl
{
    readonly TextBlock _heading = new() { TextWrapping = TextWrapping.Wrap };
    readonly TextBlock _status = new() { TextWrapping = TextWrapping.Wrap, Opacity = 0.72 };
    readonly StackPanel _lines = new() { Spacing = 6 };
    readonly TextBlock _summary = new() { TextWrapping = TextWrapping.Wrap };
    /// <summary>
    /// Starts collapsed. Reflect alone sets its visibility, placeholder and text from the model.
    /// </summary>
    readonly TextBox _ask = new() { AcceptsReturn = false, Visibility = Visibility.Collapsed };
    IslandMeetingViewModel? _meeting;

    public DockedOrbMeetingView()
    {
        var body = new StackPanel { Spacing = 8 };
        body.Children.Add(_heading);
        body.Children.Add(_status);
        body.Children.Add(_summary);
        // Only the spoken lines scroll; the heading, status, summary and question box stay fixed
        // in the stack.
        body.Children.Add(new ScrollViewer { Content = _lines, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
        body.Children.Add(_ask);
        Content = body;
        // Pushes typed text into Draft only when it differs, so Reflect writing Draft back into
        // the box does not loop.
        _ask.TextChanged += (_, _) =>
        {
            if (_meeting is not null && _meeting.Draft != _ask.Text)
                _meeting.Draft = _ask.Text;
        };
        _ask.KeyDown += OnAskKey;
    }

    /// <summary>The meeting shown, or null.</summary>
    public IslandMeetingViewModel? Meeting
    {
        get => _meeting;
        set
        {
            // Reassigning the same model does nothing, so a model is never subscribed twice.
            if (ReferenceEquals(_meeting, value)) return;
            if (_meeting is not null) _meeting.PropertyChanged -= OnMeetingChanged;
            _meeting = value;
            if (_meeting is not null) _meeting.PropertyChanged += OnMeetingChanged;
            Reflect();
        }
    }

    /// <summary>Takes the keyboard for the question box; false when the meeting cannot be asked now.</summary>
    public bool TakeKeyboard()
    {
        // Reflect runs after StartTyping, so the box's visibility follows the model before focus
        // is requested. The result says whether focus actually moved.
        if (_meeting is not { CanAsk: true } meeting)
            return false;
        meeting.StartTyping();
        Reflect();
        return _ask.Focus(FocusState.Programmatic);
    }

    /// <summary>Escape: the question box closes, then the action items; false when there was nothing to close.</summary>
    public bool Escape()
    {
        if (_meeting is null)
            return false;
        // An open question box is closed first, and only a later Escape closes the action items.
        if (_meeting.EndTyping())
        {
            Reflect();
            return true;
        }
        if (_meeting.ShowsActionItems)
        {
            _meeting.CloseActionItems();
            return true;
        }
        return false;
    }

    /// <summary>Back to the plain meeting, as the card folds.</summary>
    public void Reset()
    {
        // Redraws only when EndTyping reports that typing actually ended.
        if (_meeting?.EndTyping() == true)
            Reflect();
    }

    void OnAskKey(object sender, KeyRoutedEventArgs e)
    {
        // While a meeting is set, Enter is always marked handled, even when CanSend is false;
        // other keys pass through untouched.
        if (e.Key != global::Windows.System.VirtualKey.Enter || _meeting is null)
            return;
        e.Handled = true;
        if (_meeting.CanSend)
            _meeting.Send();
    }

    /// <summary>
    /// The redraw is queued rather than run inline, so elements are touched on their own thread
    /// whichever thread raised the event. The property name is ignored.
    /// </summary>
    void OnMeetingChanged(object? sender, PropertyChangedEventArgs e) => DispatcherQueue.TryEnqueue(Reflect);

    void Reflect()
    {
        var meeting = _meeting;
        _heading.Text = meeting?.Heading ?? "";
        _status.Text = meeting?.Status ?? "";
        // The summary shows only while ShowsNotes is true and its text is non-empty; otherwise it
        // collapses.
        _summary.Text = meeting is { ShowsNotes: true } ? meeting.Summary : "";
        _summary.Visibility = string.IsNullOrEmpty(_summary.Text) ? Visibility.Collapsed : Visibility.Visible;
        // Line rows are rebuilt from scratch each time. An empty Lines shows the model's Empty
        // text instead, dimmed.
        _lines.Children.Clear();
        if (meeting is not null)
        {
            foreach (var line in meeting.Lines)
                _lines.Children.Add(new TextBlock { Text = $"{line.Tag}: {line.Words}", TextWrapping = TextWrapping.Wrap, Opacity = line.FromCortex ? 1 : 0.72 });
            if (meeting.Lines.Count == 0)
                _lines.Children.Add(new TextBlock { Text = meeting.Empty, TextWrapping = TextWrapping.Wrap, Opacity = 0.72 });
        }
        _ask.Visibility = meeting is { IsTyping: true } ? Visibility.Visible : Visibility.Collapsed;
        _ask.PlaceholderText = meeting?.AskPlaceholder ?? "";
        // The box's text is written only when it differs from Draft, which keeps the TextChanged
        // handler from echoing it back.
        if (meeting is not null && _ask.Text != meeting.Draft)
            _ask.Text = meeting.Draft;
    }
}
