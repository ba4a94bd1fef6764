// The XAML compiler's .g.i.cs half of DemoFrontHero: InitializeComponent loading DemoFrontHero.xaml and its named elements.
#pragma warning disable 1591

namespace Cortex.App.Pages.Home
{
    partial class DemoFrontHero : global::Microsoft.UI.Xaml.Controls.UserControl
    {
        private global::Microsoft.UI.Xaml.Controls.Grid Art; 
        private global::Microsoft.UI.Xaml.Media.ImageBrush ArtBrush; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Stage; 
        private global::Microsoft.UI.Xaml.Controls.Grid Tours; 
        private global::Cortex.App.Theme.GlassPanel DictateGlass; 
        private global::Cortex.App.Theme.GlassPanel MeetingGlass; 
        private global::Cortex.App.Theme.GlassPanel TalkGlass; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock DictateTitle; 
        private global::Microsoft.UI.Xaml.Controls.Button DictateStart; 
        private global::Microsoft.UI.Xaml.Controls.Button MeetingStart; 
        private global::Microsoft.UI.Xaml.Controls.Button TalkStart; 
        private global::Microsoft.UI.Xaml.Controls.Image TalkArt; 
        private global::Microsoft.UI.Xaml.Controls.Image MeetingArt; 
        private global::Microsoft.UI.Xaml.Controls.Image DictateArt; 
        private global::Microsoft.UI.Xaml.Controls.Grid Hero; 
        private global::Microsoft.UI.Xaml.Controls.ColumnDefinition RuleColumn; 
        private global::Microsoft.UI.Xaml.Controls.ColumnDefinition StatusColumn; 
        private global::Microsoft.UI.Xaml.Controls.Border Rule; 
        private global::Microsoft.UI.Xaml.Controls.Grid Status; 
        private global::Microsoft.UI.Xaml.Controls.Grid StatusHead; 
        private global::Microsoft.UI.Xaml.Controls.StackPanel Figure; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock FigureText; 
        private global::Microsoft.UI.Xaml.Controls.ItemsRepeater PartRows; 
        private global::Microsoft.UI.Xaml.Controls.StackLayout PartRowsLayout; 
        private global::Microsoft.UI.Xaml.Controls.Border WifiSlot; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock Headline; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock Body; 
        private global::Microsoft.UI.Xaml.Controls.Grid Actions; 
        private global::Microsoft.UI.Xaml.Controls.TextBlock Why; 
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

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///Pages/Home/DemoFrontHero.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
        }
    }
}
