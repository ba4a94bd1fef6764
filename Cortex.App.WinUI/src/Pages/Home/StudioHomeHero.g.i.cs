// The XAML compiler's .g.i.cs half of StudioHomeHero: InitializeComponent loading StudioHomeHero.xaml and its named elements.
#pragma warning disable 1591

namespace Cortex.App.Pages.Home
{
    partial class StudioHomeHero : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.Grid Art; 
        private global::Microsoft.UI.Xaml.Controls.ScrollViewer Slides; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel SlideRow; 
        private global::Microsoft.UI.Xaml.Controls.Grid DemoSlide; 
        private global::Cortex.App.Theme.RebrandOrb DemoOrb; 
        private global::Microsoft.UI.Xaml.Controls.Grid IslandSlide; 
        private global::Microsoft.UI.Xaml.Controls.Border IslandCompactKeys; 
        private global::Microsoft.UI.Xaml.Controls.Border IslandKeys; 
        private global::Microsoft.UI.Xaml.Controls.Grid DaySlide; 
        private global::Microsoft.UI.Xaml.Controls.Grid DayPanels; 
        private global::Microsoft.UI.Xaml.Controls.Grid TourSlide; 
        private global::Cortex.App.Theme.RebrandOrb TourOrb; 
        private global::Microsoft.UI.Xaml.Controls.Border DotsRing; 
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Home/StudioHomeHero.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }
    }
}
