using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Island;

/// <summary>The meeting's participants beside the docked orb's card: who is in it, the one speaking marked,
/// and a button to hide the pane.</summary>
public sealed class MeetingParticipantsPane : UserControl
{
    readonly StackPanel _people = new() { Spacing = 6 };
    MeetingParticipantsViewModel? _model;
    bool _active;

    public MeetingParticipantsPane()
    {
        var hide = new Button { Content = "Hide participants", HorizontalAlignment = HorizontalAlignment.Right };
        hide.Click += (_, _) => HideRequested?.Invoke();
        var root = new StackPanel { Spacing = 8 };
        root.Children.Add(hide);
        root.Children.Add(new ScrollViewer { Content = _people, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
        Content = root;
    }

    /// <summary>The hide button was pressed.</summary>
    public event Action? HideRequested;

    /// <summary>The participants shown, or null.</summary>
    public MeetingParticipantsViewModel? Model
    {
        get => _model;
        set
        {
            if (ReferenceEquals(_model, value)) return;
            if (_model is not null) _model.PropertyChanged -= OnModelChanged;
            _model = value;
            if (_model is not null && _active) _model.PropertyChanged += OnModelChanged;
            Reflect();
        }
    }

    /// <summary>Follows the participants only while the pane is shown.</summary>
    public void SetActive(bool active)
    {
        if (active == _active) return;
        _active = active;
        if (_model is null) return;
        if (active)
        {
            _model.PropertyChanged += OnModelChanged;
            _model.Refresh();
        }
        else
        {
            _model.PropertyChanged -= OnModelChanged;
        }
        Reflect();
    }

    void OnModelChanged(object? sender, PropertyChangedEventArgs e) => DispatcherQueue.TryEnqueue(Reflect);

    void Reflect()
    {
        _people.Children.Clear();
        if (_model is null) return;
        foreach (var person in _model.Shown)
        {
            var speaking = person.Id == _model.ActiveId;
            _people.Children.Add(new TextBlock
            {
                Text = $"{person.Initials}  {person.DisplayName}{(person.IsYou ? " (you)" : "")}",
                FontWeight = speaking ? Microsoft.UI.Text.FontWeights.SemiBold : Microsoft.UI.Text.FontWeights.Normal,
                Opacity = speaking ? 1 : 0.72,
            });
        }
    }
}
