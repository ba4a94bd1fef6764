// The XAML compiler's .g.i.cs half of YouLeaf: InitializeComponent loading YouLeaf.xaml and its named elements.
#pragma warning disable 1591

namespace Cortex.App.Pages.Personalize.Leaves
{
    partial class YouLeaf : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.Grid ProfileCard; 
        private global::Microsoft.UI.Xaml.Controls.ContentControl NextStepHost; 
        private global::Microsoft.UI.Xaml.Controls.ContentControl PersonalHost; 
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Personalize/Leaves/YouLeaf.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }

        private interface IYouLeaf_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
#pragma warning disable 0649
        private IYouLeaf_Bindings Bindings;
#pragma warning restore 0649
#pragma warning restore 0169
    }
}
