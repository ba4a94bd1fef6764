// The XAML compiler's .g.i.cs half for Island/DockedOrbDoneLine.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbDoneLine : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Border Capsule;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Mark;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock Words;
        internal global::Microsoft.UI.Xaml.Controls.Border Logo;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbDoneLine.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}