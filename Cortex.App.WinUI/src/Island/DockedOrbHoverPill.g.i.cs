// The XAML compiler's .g.i.cs half for Island/DockedOrbHoverPill.xaml: its named elements and InitializeComponent.
namespace Cortex.App.Island
{
    partial class DockedOrbHoverPill : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Border PillHit;
        internal global::Microsoft.UI.Xaml.Controls.Button PillMicButton;
        internal global::Microsoft.UI.Xaml.Controls.Button PillVoiceButton;
        internal global::Microsoft.UI.Xaml.Controls.Button PillEndButton;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Island/DockedOrbHoverPill.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}