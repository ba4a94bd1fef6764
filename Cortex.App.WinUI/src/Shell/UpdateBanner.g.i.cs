// The XAML compiler's .g.i.cs half for UpdateBanner.xaml, written by hand (the compiler does not run here).
#pragma warning disable 1591

namespace Cortex.App.Shell
{
    partial class UpdateBanner : global::Microsoft.UI.Xaml.Controls.UserControl
    {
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Shell/UpdateBanner.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
