using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call.TicketForm;

/// <summary>The ticket the assistant is filling in: its fields to edit, then filing, cancelling or opening it.</summary>
public sealed partial class TicketFormCardView : UserControl
{
    public static readonly DependencyProperty CardProperty = DependencyProperty.Register(
        nameof(Card), typeof(TicketFormCardViewModel), typeof(TicketFormCardView),
        new PropertyMetadata(null, (d, e) => ((TicketFormCardView)d).Root.DataContext = e.NewValue));

    public TicketFormCardView()
    {
        InitializeComponent();
        // The form knows while a field is being typed in, so the assistant does not overwrite it.
        foreach (var box in new[] { TitleBox, DescriptionBox, DestinationBox })
        {
            box.GotFocus += (_, _) => Card?.SetEditing(true);
            box.LostFocus += (_, _) => Card?.SetEditing(false);
        }
    }

    public TicketFormCardViewModel? Card
    {
        get => (TicketFormCardViewModel?)GetValue(CardProperty);
        set => SetValue(CardProperty, value);
    }
}
