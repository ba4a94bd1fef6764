// The XAML compiler's .g.i.cs half for Island/DockedOrbListenPill.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbListenPill : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Border Surface;
        internal global::Microsoft.UI.Xaml.Controls.Border Tint;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Question;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Words;
        internal global::Microsoft.UI.Xaml.Controls.Grid Bar;
        internal global::Microsoft.UI.Xaml.Controls.Border Track;
        internal global::Microsoft.UI.Xaml.Controls.Border Run;
        internal global::Microsoft.UI.Xaml.Controls.StackPanel Actions;
        internal global::Microsoft.UI.Xaml.Controls.Button OpenButton;
        internal global::Microsoft.UI.Xaml.Controls.Button DismissBottom;
        internal global::Cortex.App.Theme.KernedTextBlock TagText;
        internal global::Cortex.App.Theme.KernedTextBlock Count;
        internal global::Microsoft.UI.Xaml.Controls.Button DismissTop;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbListenPill.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}