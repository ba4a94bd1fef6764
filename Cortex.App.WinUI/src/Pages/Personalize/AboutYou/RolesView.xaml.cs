/*
 * A user control that receives its view model through the constructor, calls its Load on each
 * Loaded event, and maps flags to opacity and visibility.
 */
namespace Cortex.App.Pages.Personalize.AboutYou
{
    public sealed partial class RolesView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        public RolesView(RolesViewModel viewModel)
        {
            // ViewModel is set before InitializeComponent, so it is non-null while the markup is
            // built.
            this.ViewModel = viewModel;
            this.InitializeComponent();
            if (Cortex.App.Theme.StudioLook.IsOn)
            {
                Body.Margin = new global::Microsoft.UI.Xaml.Thickness(0, 0, 0, 24);
            }
            Loaded += (_, _) => ViewModel.Load();
        }
        public RolesViewModel ViewModel { get; }

        /// <summary>
        /// Gives full opacity when true and zero otherwise.
        /// </summary>
        public static double Shown(bool shown) => shown ? 1.0 : 0.0;

        /// <summary>
        /// Collapsed only when isFirst is true.
        /// </summary>
        public static global::Microsoft.UI.Xaml.Visibility RuleAbove(bool isFirst) =>
            isFirst ? global::Microsoft.UI.Xaml.Visibility.Collapsed : global::Microsoft.UI.Xaml.Visibility.Visible;
    }
}
