// The XAML compiler's .g.i.cs half of AboutView: InitializeComponent loading AboutView.xaml.
#pragma warning disable 1591

namespace Cortex.App.Pages.Personalize.About
{
    partial class AboutView : global::Microsoft.UI.Xaml.Controls.UserControl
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Personalize/About/AboutView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }
    }
}
