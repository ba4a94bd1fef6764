using Cortex.Core.Features.Mcp;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Apps;

// Picks the template for a catalog row: MCP server rows get Server, every other row gets Vault.
public sealed class ConnectAppTemplates : DataTemplateSelector
{
    public DataTemplate Vault { get; set; } = null!;
    public DataTemplate Server { get; set; } = null!;

    /// <summary>
    /// Null or unrecognized items get Vault.
    /// </summary>
    protected override DataTemplate SelectTemplateCore(object item)
        => item is McpCatalogServer ? Server : Vault;

    /// <summary>
    /// Forwards so both overloads pick identically, whichever one the hosting control calls.
    /// </summary>
    protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        => SelectTemplateCore(item);
}
