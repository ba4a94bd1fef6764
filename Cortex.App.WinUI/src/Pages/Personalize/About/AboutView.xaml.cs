namespace Cortex.App.Pages.Personalize.About;

/// <summary>The About panel: the version, the data-sharing disclosure, the legal links and, where updates are on, the updates row.</summary>
public sealed partial class AboutView : Microsoft.UI.Xaml.Controls.UserControl
{
    public AboutView(AboutViewModel viewModel)
    {
        // Set before InitializeComponent so the x:Bind paths read a non-null ViewModel.
        ViewModel = viewModel;
        InitializeComponent();
        PersonalizeScreens.HoldWhileShown(this, viewModel);
    }

    public AboutViewModel ViewModel { get; }
}
