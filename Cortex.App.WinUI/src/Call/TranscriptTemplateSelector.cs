using Cortex.App.Pages.Notes;
using Cortex.App.ViewModels;
using Cortex.Core.Voice;
using TranscriptEntry = Cortex.App.ViewModels.TranscriptEntry;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Call;

/// <summary>
/// Picks the template each turn draws as on the call surface. A turn that raised a card is a
/// card and nothing else; a Cortex line is prose; a spoken line is a bubble in its speaker's voice.
/// </summary>
public sealed class TranscriptTemplateSelector : DataTemplateSelector
{
    public DataTemplate? UserBubble { get; set; }      // a line of the user's own
    public DataTemplate? AgentProse { get; set; }      // Cortex's turn, plain
    /// <summary>
    /// Without a MyLine template, the user's spoken line falls back to UserBubble.
    /// </summary>
    public DataTemplate? MyLine { get; set; }          // a line the user spoke
    /// <summary>
    /// Without TheirLine, another speaker's line falls back to AgentProse. A user entry with no
    /// speaker always takes UserBubble.
    /// </summary>
    public DataTemplate? TheirLine { get; set; }       // a line another speaker spoke
    public DataTemplate? CardRow { get; set; }         // the fallback family for any turn that raised a card
    public DataTemplate? Notes { get; set; }
    public DataTemplate? TicketForm { get; set; }
    public DataTemplate? Weather { get; set; }
    public DataTemplate? Email { get; set; }
    public DataTemplate? Movie { get; set; }
    public DataTemplate? Score { get; set; }
    public DataTemplate? Job { get; set; }
    public DataTemplate? DesktopTask { get; set; }
    public DataTemplate? Media { get; set; }
    public DataTemplate? Video { get; set; }
    public DataTemplate? ResultLink { get; set; }

    /// <summary>
    /// Order matters: a card on the entry wins over everything, then each kind is taken only when
    /// its payload is present or of the expected type. A kind whose payload doesn't match falls
    /// through to the plain card row if IsCard is set, else to a spoken or prose line.
    /// </summary>
    protected override DataTemplate? SelectTemplateCore(object? item)
    {
        // Only transcript entries get a template; anything else gets null.
        if (item is not TranscriptEntry entry)
        {
            return null;
        }

        // A turn that raised a card is a card and nothing else. Each family with its own
        // shape leads with its own kind, then falls back to the plain card row — so a
        // surface that has no template for it yet still shows what happened, not nothing.
        return entry.Card is not null
            ? TicketForm ?? CardRow
            : entry.Kind == TranscriptKind.Weather && entry.Payload is not null
                ? Weather ?? CardRow
            : entry.Kind == TranscriptKind.Email && entry.Payload is not null
                ? Email ?? CardRow
            : entry.Kind == TranscriptKind.Movie && entry.Payload is not null
                ? Movie ?? CardRow
            : entry.Kind == TranscriptKind.Score && entry.Payload is not null
                ? Score ?? CardRow
            : entry.Kind == TranscriptKind.Job && entry.Payload is JobLineViewModel
                ? Job ?? CardRow
            : entry.Kind == TranscriptKind.DesktopTask && entry.Payload is DesktopTaskLineViewModel
                ? DesktopTask ?? CardRow
            : entry.Kind == TranscriptKind.Media && entry.Payload is not null
                ? Media ?? CardRow
            : entry.Kind == TranscriptKind.Video && entry.Payload is VideoCardsRef
                ? Video ?? CardRow
            : entry.Kind == TranscriptKind.ResultLink && entry.Payload is ResultLinkRef
                ? ResultLink ?? CardRow
            : entry.Kind == TranscriptKind.Notes && entry.Payload is NotesCard
                ? Notes ?? CardRow
            : entry.IsCard
                ? CardRow
                : entry.IsUser
                    ? entry.HasSpeaker
                        ? (entry.IsMine ? MyLine ?? UserBubble : TheirLine ?? AgentProse)
                        : UserBubble
                    : AgentProse;
    }

    /// <summary>
    /// This overload ignores the container, so both entry points pick the same template.
    /// </summary>
    protected override DataTemplate? SelectTemplateCore(object? item, DependencyObject? container) =>
        SelectTemplateCore(item);
}
