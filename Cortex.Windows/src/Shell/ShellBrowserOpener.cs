using Cortex.Core.Features.Connectors;

namespace Cortex.Windows.Shell;

/// <summary>Opens web addresses in the default browser, through <see cref="BrowserLauncher"/>.</summary>
public sealed class ShellBrowserOpener : IBrowserOpener
{
    public void Open(Uri url) => BrowserLauncher.Open(url);
}
