using Cortex.Core.Models;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Search;

/// <summary>
/// Selects a per-section item template inside the grouped search
/// results list. Settings, call and conversation sections each get
/// their own template; every other section falls back to the card
/// template.
/// </summary>
public sealed class SearchSectionTemplates : DataTemplateSelector
{
    public DataTemplate? Settings { get; set; }
    public DataTemplate? Calls { get; set; }
    public DataTemplate? Conversations { get; set; }
    public DataTemplate? Cards { get; set; }

    /// <summary>
    /// An item that is not a SearchSection, or null, yields a null Kind, which falls to the discard
    /// arm and gets Cards.
    /// </summary>
    protected override DataTemplate?
        SelectTemplateCore(object item)
        => (item as SearchSection)?.Kind switch
        {
            SearchKind.Settings => Settings,
            SearchKind.Call => Calls,
            SearchKind.Conversation => Conversations,
            _ => Cards
        };

    /// <summary>
    /// The container is ignored, so both overloads pick the same template.
    /// </summary>
    protected override DataTemplate?
        SelectTemplateCore(object item, DependencyObject container)
        => SelectTemplateCore(item);
}
