/*
 * A banner control whose markup bindings read a view model that callers assign after construction.
 */
using Cortex.App.Settings;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell
{
    public sealed partial class OfflineBanner : UserControl
    {
        OfflineBannerViewModel viewModel;

        public OfflineBanner()
        {
            InitializeComponent();
        }

        public OfflineBannerViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                // The property raises no change notification, so bindings are refreshed here to
                // show the new view model.
                Bindings.Update();
            }
        }
    }
}
