using Microsoft.UI.Xaml;

namespace Cortex.App.Pages.Personalize;

/// The Personalize screens' shared wiring: a screen's view model follows its store only while the screen is shown.
public static class PersonalizeScreens
{
    /// Starts the view model when the view is loaded and lets it go when the view is unloaded.
    public static void HoldWhileShown(FrameworkElement view, PersonalizeViewModel viewModel)
    {
        view.Loaded += (_, _) => viewModel.Start();
        view.Unloaded += (_, _) => viewModel.Dispose();
    }
}
