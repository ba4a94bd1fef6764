// The XAML compiler's .g.i.cs half of DemoSettingsView: InitializeComponent loading DemoSettingsView.xaml and its named elements.
#pragma warning disable 1591

namespace Cortex.App.Pages.Home
{
    partial class DemoSettingsView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.Grid Art; 
        private global::Microsoft.UI.Xaml.Media.ImageBrush ArtBrush; 
        private global::Microsoft.UI.Xaml.Controls.Grid Sheet; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer Scroller; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Words; 
        private global::Microsoft.UI.Xaml.Controls.ContentControl ChordCapture; 
        private global::Microsoft.UI.Xaml.Controls.Button SpeakerPicker; 
        private global::Microsoft.UI.Xaml.Controls.Button MicrophonePicker; 
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Home/DemoSettingsView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }
    }
}
