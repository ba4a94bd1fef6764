#pragma warning disable 1591

namespace Cortex.App.Call
{
    partial class JobLineCardView : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.StackPanel Root; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock Status; 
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Call/JobLineCardView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}

#pragma warning restore 1591
