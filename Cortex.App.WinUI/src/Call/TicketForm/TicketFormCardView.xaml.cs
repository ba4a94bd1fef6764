using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Windows.System;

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
        // Enter files the ticket and Escape cancels it, as the buttons do.
        KeyDown += (_, e) => e.Handled = e.Key switch
        {
            VirtualKey.Enter => Card?.Handle(TicketFormKeyAction.Submit) ?? false,
            VirtualKey.Escape => Card?.Handle(TicketFormKeyAction.Cancel) ?? false,
            _ => false,
        };
    }

    public TicketFormCardViewModel? Card
    {
        get => (TicketFormCardViewModel?)GetValue(CardProperty);
        set => SetValue(CardProperty, value);
    }
}
