using Cortex.App.Pages.Details;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Recent;

/// <summary>A past call's detail, built in code.</summary>
public sealed class CallDetailView : UserControl
{
    public CallDetailView(CallDetailViewModel viewModel)
    {
        ViewModel = viewModel;
        Content = new RecordDetailPanel(viewModel);
    }

    public CallDetailViewModel ViewModel { get; }
}
