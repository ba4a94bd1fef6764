using Cortex.App.Pages.Details;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Recent;

/// <summary>A research job's detail, built in code.</summary>
public sealed class JobDetailView : UserControl
{
    public JobDetailView(JobDetailViewModel viewModel)
    {
        ViewModel = viewModel;
        Content = new RecordDetailPanel(viewModel);
    }

    public JobDetailViewModel ViewModel { get; }
}
