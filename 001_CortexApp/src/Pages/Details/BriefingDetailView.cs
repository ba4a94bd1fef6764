using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Details;

/// <summary>A briefing's detail, built in code.</summary>
public sealed class BriefingDetailView : UserControl
{
    public BriefingDetailView(BriefingDetailViewModel viewModel)
    {
        ViewModel = viewModel;
        Content = new RecordDetailPanel(viewModel);
    }

    public BriefingDetailViewModel ViewModel { get; }
}
