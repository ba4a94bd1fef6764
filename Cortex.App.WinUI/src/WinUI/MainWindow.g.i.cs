// The XAML compiler's .g.i.cs half for WinUI/MainWindow.xaml: InitializeComponent.
namespace Cortex.App.WinUI
{
    partial class MainWindow : global::Microsoft.UI.Xaml.Window
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///WinUI/MainWindow.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }
    }
}
