// The XAML compiler's .g.i.cs half for Island/DockedOrbAskLabel.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbAskLabel : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Button Ask;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbAskLabel.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}