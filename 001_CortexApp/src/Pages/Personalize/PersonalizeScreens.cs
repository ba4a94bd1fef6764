using Microsoft.UI.Xaml;

namespace Cortex.App.Pages.Personalize;

/// <summary>The Personalize views' tie to their view models.</summary>
public static partial class PersonalizeScreens
{
    /// <summary>The view model follows its store while the view is on screen, and lets go when it leaves.</summary>
    public static void HoldWhileShown(FrameworkElement view, PersonalizeViewModel viewModel)
    {
        view.Loaded += (_, _) => viewModel.Start();
        view.Unloaded += (_, _) => viewModel.Dispose();
        if (view.IsLoaded) viewModel.Start();
    }
}
