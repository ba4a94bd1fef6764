// The XAML compiler's .g.i.cs half for StudioRail.xaml, written by hand (the compiler does not run here).
#pragma warning disable 1591

namespace Cortex.App.Shell
{
    partial class StudioRail : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        internal global::Microsoft.UI.Xaml.Controls.Grid Panel;
        internal global::Microsoft.UI.Xaml.Controls.StackPanel Lockup;
        internal global::Microsoft.UI.Xaml.Controls.Button Wordmark;
        internal global::Microsoft.UI.Xaml.Controls.StackPanel Byline;
        internal global::Microsoft.UI.Xaml.Shapes.Path Logo;
        internal global::Microsoft.UI.Xaml.Controls.Button Toggle;
        internal global::Microsoft.UI.Xaml.Controls.Button SearchButton;
        internal global::Microsoft.UI.Xaml.Controls.TextBox SearchBox;
        internal global::Microsoft.UI.Xaml.Controls.Button DemoExit;
        internal global::Microsoft.UI.Xaml.Controls.Border DemoExitFill;
        internal global::Microsoft.UI.Xaml.Media.RectangleGeometry DemoExitWipeArea;
        internal global::Microsoft.UI.Xaml.Media.ScaleTransform DemoExitWipe;
        internal global::Microsoft.UI.Xaml.Controls.Button AccountButton;
        internal global::Microsoft.UI.Xaml.Controls.TextBlock AccountGlyph;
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Shell/StudioRail.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        private interface IStudioRail_Bindings
        {
            void Initialize();
            void Update();
            void StopTracking();
            void DisconnectUnloadedObject(int connectionId);
        }
#pragma warning disable 0169    //  Proactively suppress unused field warning in case Bindings is not used.
#pragma warning disable 0649
        private IStudioRail_Bindings Bindings;
#pragma warning restore 0649
#pragma warning restore 0169
    }
}
