using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.AboutYou;

/// About you: what the assistant knows of the user, editable, as a page of its own or inside the You leaf.
public sealed partial class AboutYouView : UserControl
{
    public AboutYouView(AboutYouViewModel viewModel, bool inTree)
    {
        // Set before InitializeComponent so the x:Bind paths read a non-null ViewModel.
        ViewModel = viewModel;
        InTree = inTree;
        InitializeComponent();
        Loaded += (_, _) => ViewModel.Load();
    }

    public AboutYouViewModel ViewModel { get; }

    /// Inside the You leaf, which carries the heading, the view leaves out its own.
    public bool InTree { get; }
}
