using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call.McpApproval;

/// <summary>A connected app's action waiting for the user's word: what it would do, with what, and the answers.</summary>
public sealed partial class McpActionApprovalCardView : UserControl
{
    public static readonly DependencyProperty CardProperty = DependencyProperty.Register(
        nameof(Card), typeof(McpActionApprovalCardViewModel), typeof(McpActionApprovalCardView),
        new PropertyMetadata(null, (d, e) => ((McpActionApprovalCardView)d).Reflect(e.OldValue as McpActionApprovalCardViewModel)));

    public McpActionApprovalCardView() => InitializeComponent();

    public McpActionApprovalCardViewModel? Card
    {
        get => (McpActionApprovalCardViewModel?)GetValue(CardProperty);
        set => SetValue(CardProperty, value);
    }

    private void Reflect(McpActionApprovalCardViewModel? old)
    {
        if (old is not null)
        {
            old.PropertyChanged -= OnCardChanged;
        }

        if (Card is { } card)
        {
            card.PropertyChanged += OnCardChanged;
        }

        Root.DataContext = Card;
        Show();
    }

    private void OnCardChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => Show();

    // The bool states have no Binding converter here, so the parts they gate are shown from code.
    private void Show()
    {
        Destructive.Visibility = Card?.IsDestructive == true ? Visibility.Visible : Visibility.Collapsed;
        Buttons.Visibility = Card?.ShowsButtons == true ? Visibility.Visible : Visibility.Collapsed;
        AlwaysAllow.Visibility = Card?.ShowsAlwaysAllow == true ? Visibility.Visible : Visibility.Collapsed;
    }
}
