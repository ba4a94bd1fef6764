#pragma warning disable 1591

namespace Cortex.App.Call.Coding
{
    partial class CodingGuideView : global::Microsoft.UI.Xaml.Controls.UserControl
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Call/Coding/CodingGuideView.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        private interface ICodingGuideView_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }

#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
#pragma warning disable 0649
        private ICodingGuideView_Bindings Bindings;
#pragma warning restore 0649
#pragma warning restore 0169
    }
}

#pragma warning restore 1591
