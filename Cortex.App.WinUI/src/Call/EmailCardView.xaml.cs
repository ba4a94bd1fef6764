/*
 * Shows a transcript entry whose payload is an email card, and points the Root panel's data
 * context at that card whenever Entry is set.
 */
using Cortex.App.ViewModels;
using Cortex.Wire.Voice;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>An inbox turn's card: the summary, then each mail's sender, subject and when it came.</summary>
public sealed partial class EmailCardView : UserControl
{
    /// <summary>
    /// On each change of Entry, Root's DataContext is set to the current Card, so anything bound
    /// inside Root resolves against the card rather than the entry.
    /// </summary>
    public static readonly DependencyProperty EntryProperty = DependencyProperty.Register(
        nameof(Entry), typeof(TranscriptEntry), typeof(EmailCardView),
        new PropertyMetadata(null, (d, _) => ((EmailCardView)d).Root.DataContext = ((EmailCardView)d).Card));

    public EmailCardView() => InitializeComponent();

    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    /// <summary>
    /// Null when there is no entry or its payload is not an EmailCard; Rows then falls back to an
    /// empty list.
    /// </summary>
    private EmailCard? Card => Entry?.Payload as EmailCard;

    public string? Summary => Card?.Summary;

    public IReadOnlyList<EmailSummaryItem> Rows => Card?.Emails ?? [];
}
