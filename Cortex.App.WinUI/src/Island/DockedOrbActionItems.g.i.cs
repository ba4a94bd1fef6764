// The XAML compiler's .g.i.cs half for Island/DockedOrbActionItems.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbActionItems : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Border Latest;
        internal global::Cortex.App.Theme.KernedTextBlock LatestTag;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock LatestWords;
        internal global::Microsoft.UI.Xaml.Controls.StackPanel Items;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Empty;
        internal global::Microsoft.UI.Xaml.Controls.Button CloseButton;
        internal global::Cortex.App.Theme.KernedTextBlock UpdatingTag;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Heading;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Count;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbActionItems.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}