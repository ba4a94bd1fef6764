/*
 * Builds the data templates for transcript cards by composing XAML markup as text at runtime and
 * parsing it with XamlReader. Each template property calls CreateCardTemplate whenever it is read,
 * so every read parses the markup again and returns a new DataTemplate.
 */
using Cortex.App.Call.Coding;
using Cortex.App.Call.McpApproval;
using Cortex.App.Call.TicketForm;
using Cortex.App.Modes;
using Cortex.App.ViewModels;
using Cortex.Core;
using Windows.Foundation;
using Windows.Foundation.Metadata;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using WinBrush = Microsoft.UI.Xaml.Media.Brush;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace Cortex.App.Call;

public sealed partial class CallView : UserControl
{
    // Transcript item templates: each card sits in a CallColumn and is bound to the item itself.
    private static DataTemplate McpApprovalCardTemplate =>
        CreateCardTemplate("approval:McpActionApprovalCardView", "Card");

    private static DataTemplate DesktopTaskCardTemplate =>
        CreateCardTemplate("call:DesktopTaskCardView", "Entry");

    private static DataTemplate JobLineCardTemplate =>
        CreateCardTemplate("call:JobLineCardView", "Entry");

    private static DataTemplate ResultLinkCardTemplate =>
        CreateCardTemplate("call:ResultLinkCardView", "Entry");

    private static DataTemplate MediaCardTemplate =>
        CreateCardTemplate("call:MediaCardView", "Entry");

    /// <summary>
    /// cardElement must carry the call or approval prefix declared in the markup below, and
    /// cardProperty names the card property that receives the bound item.
    /// </summary>
    private static DataTemplate CreateCardTemplate(string cardElement, string cardProperty)
    {
        // Doubled braces emit literal braces, so ("call:MediaCardView", "Entry") yields
        // <call:MediaCardView Entry="{Binding}"/>.
        var markup =
            "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
            "xmlns:call=\"using:Cortex.App.Call\" " +
            "xmlns:approval=\"using:Cortex.App.Call.McpApproval\">" +
            "<call:CallColumn>" +
            $"<{cardElement} {cardProperty}=\"{{Binding}}\"/>" +
            "</call:CallColumn>" +
            "</DataTemplate>";
        // Load throws if the markup is malformed or a prefixed type cannot be resolved.
        return (DataTemplate)XamlReader.Load(markup);
    }
}
