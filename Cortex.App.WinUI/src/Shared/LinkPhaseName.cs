// App (src/WinUI/App.xaml.desktop.cs) names the desktop link's phase under the link client's namespace,
// Cortex.Core.Desktop.Link; the one LinkPhase lives in Cortex.Core.Desktop, where the settings texts name it.
global using LinkPhase = Cortex.Core.Desktop.LinkPhase;
