#pragma warning disable 1591

namespace Cortex.App.Modes
{
    partial class ModesPickerPanel : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.Border Frame; 
        private global::Microsoft.UI.Xaml.Controls.ListView Rows; 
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Modes/ModesPickerPanel.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}

#pragma warning restore 1591
