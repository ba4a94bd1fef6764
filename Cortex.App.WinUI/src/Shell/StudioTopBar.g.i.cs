// The XAML compiler's .g.i.cs half for StudioTopBar.xaml, written by hand (the compiler does not run here).
#pragma warning disable 1591

namespace Cortex.App.Shell
{
    partial class StudioTopBar : global::Microsoft.UI.Xaml.Controls.UserControl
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Shell/StudioTopBar.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        private interface IStudioTopBar_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
#pragma warning disable 0649
        private IStudioTopBar_Bindings Bindings;
#pragma warning restore 0649
#pragma warning restore 0169
    }
}
