// The XAML compiler's .g.i.cs half for Island/DockedOrbBadge.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbBadge : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Border Ring;
        internal global::Microsoft.UI.Xaml.Shapes.Ellipse Dot;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbBadge.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}