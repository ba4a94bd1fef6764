// The XAML compiler's .g.i.cs half for WinUI/App.xaml: InitializeComponent.
namespace Cortex.App.WinUI
{
    partial class App : global::Microsoft.UI.Xaml.Application
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;

            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///WinUI/App.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator);
        }
    }
}
