using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Windows.System;

namespace Cortex.App.Controls;

/// The prompt bar at the foot of a page: a text field to ask in, the attachment menu (photo, file, transcription),
/// the model menu, the primary button, and the host's extra actions beside them.
public sealed class AssistantBar : UserControl
{
    public static readonly DependencyProperty ExtraActionsProperty = DependencyProperty.Register(
        nameof(ExtraActions), typeof(object), typeof(AssistantBar), new PropertyMetadata(null, (d, e) => ((AssistantBar)d).extras.Content = e.NewValue));

    private readonly TextBox prompt = new() { PlaceholderText = "Ask anything", AcceptsReturn = false, VerticalAlignment = VerticalAlignment.Center };
    private readonly ContentPresenter extras = new() { VerticalAlignment = VerticalAlignment.Center };
    private readonly MenuFlyout models = new();
    private readonly TextBlock askWord = new() { Text = "Ask", VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
    private readonly TextBlock attachWord = new() { Text = "Attach", VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
    private readonly DropDownButton model;

    public AssistantBar()
    {
        prompt.KeyDown += OnPromptKeyDown;

        var attach = new DropDownButton { Content = Labelled("\uE723", attachWord), VerticalAlignment = VerticalAlignment.Center };
        var attachMenu = new MenuFlyout();
        attachMenu.Items.Add(Item("Photo", () => AttachmentPhotoInvoked?.Invoke(this, EventArgs.Empty)));
        attachMenu.Items.Add(Item("File", () => AttachmentFileInvoked?.Invoke(this, EventArgs.Empty)));
        attachMenu.Items.Add(Item("Transcription", () => AttachmentTranscriptionInvoked?.Invoke(this, EventArgs.Empty)));
        attachMenu.Opening += (_, _) => AttachmentInvoked?.Invoke(this, EventArgs.Empty);
        attach.Flyout = attachMenu;
        Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(attach, "Attach");

        model = new DropDownButton { Content = new FontIcon { Glyph = "\uE950", FontSize = 14 }, Flyout = models, VerticalAlignment = VerticalAlignment.Center };
        models.Opening += (_, _) => ModelMenuOpening?.Invoke(this, models);
        Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(model, "Model");

        var primary = new Button { Content = Labelled("\uE724", askWord), VerticalAlignment = VerticalAlignment.Center };
        primary.Click += (_, _) => PrimaryInvoked?.Invoke(this, EventArgs.Empty);
        Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(primary, "Send");

        var row = new Grid { ColumnSpacing = 8, Padding = new Thickness(16, 8, 16, 8) };
        foreach (var width in new[] { GridLength.Auto, new GridLength(1, GridUnitType.Star), GridLength.Auto, GridLength.Auto, GridLength.Auto })
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = width });
        Place(row, attach, 0);
        Place(row, prompt, 1);
        Place(row, model, 2);
        Place(row, primary, 3);
        Place(row, extras, 4);
        Content = row;
    }

    /// What the host shows beside the bar's own buttons.
    public object? ExtraActions { get => GetValue(ExtraActionsProperty); set => SetValue(ExtraActionsProperty, value); }

    /// Enter in the prompt: the text typed (the field is cleared).
    public event EventHandler<string>? Submitted;

    /// Escape in the prompt.
    public event EventHandler? Cancelled;

    public event EventHandler? PrimaryInvoked;
    public event EventHandler? AttachmentInvoked;
    public event EventHandler? AttachmentPhotoInvoked;
    public event EventHandler? AttachmentFileInvoked;
    public event EventHandler? AttachmentTranscriptionInvoked;

    /// The model menu is about to open: the host fills it (see <see cref="AddModel"/>).
    public event EventHandler<MenuFlyout>? ModelMenuOpening;

    /// A model was picked from the model menu: its name.
    public event EventHandler<string>? ModelSelected;

    /// Adds a model to the model menu, checked when it is the one in use.
    public void AddModel(string name, bool inUse)
    {
        var item = new ToggleMenuFlyoutItem { Text = name, IsChecked = inUse };
        item.Click += (_, _) => ModelSelected?.Invoke(this, name);
        models.Items.Add(item);
    }

    public void FocusPrompt() => prompt.Focus(FocusState.Programmatic);

    /// <summary>The host asks how the bar presents itself to the accessibility tree.</summary>
    public event EventHandler<AutomationPeersRequestedEventArgs>? AutomationPeersRequested;

    /// <summary>Shows the parts the row's width has room for: the primary button's word, the model menu, the attachment button's word.</summary>
    public void SetWidthClass(bool askAction, bool recentOpen, bool attachmentNames)
    {
        askWord.Visibility = askAction ? Visibility.Visible : Visibility.Collapsed;
        model.Visibility = recentOpen ? Visibility.Visible : Visibility.Collapsed;
        attachWord.Visibility = attachmentNames ? Visibility.Visible : Visibility.Collapsed;
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
        var asked = new AutomationPeersRequestedEventArgs();
        AutomationPeersRequested?.Invoke(this, asked);
        if (asked.Automation is { } profile)
        {
            AutomationProperties.SetAutomationId(this, profile.Id);
            AutomationProperties.SetName(this, profile.Name);
            AutomationProperties.SetHelpText(this, profile.Summary);
        }
        return base.OnCreateAutomationPeer();
    }

    private static StackPanel Labelled(string glyph, TextBlock word) => new()
    {
        Orientation = Orientation.Horizontal,
        Spacing = 6,
        Children = { new FontIcon { Glyph = glyph, FontSize = 14 }, word },
    };

    private void OnPromptKeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key == VirtualKey.Enter && prompt.Text.Trim() is { Length: > 0 } text)
        {
            e.Handled = true;
            prompt.Text = string.Empty;
            Submitted?.Invoke(this, text);
        }
        else if (e.Key == VirtualKey.Escape)
        {
            e.Handled = true;
            Cancelled?.Invoke(this, EventArgs.Empty);
        }
    }

    private static MenuFlyoutItem Item(string text, Action picked)
    {
        var item = new MenuFlyoutItem { Text = text };
        item.Click += (_, _) => picked();
        return item;
    }

    private static void Place(Grid row, FrameworkElement element, int column)
    {
        Grid.SetColumn(element, column);
        row.Children.Add(element);
    }
}

/// <summary>The profile a host gives the bar for the accessibility tree; none leaves the bar's own.</summary>
public sealed class AutomationPeersRequestedEventArgs : EventArgs
{
    public UIProfile? Automation { get; set; }
}
