using Cortex.App.DemoMode;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop;

namespace Cortex.App.Composition;

public sealed partial class ShellPages
{
    private readonly ShellViewModel shell;
    private readonly Action<string> log;
    private readonly IKeyValueStore settings;
    private readonly DemoWorkOffline demoWorkOffline;

    /// <summary>Whether demo mode is on; App locks the shell to it.</summary>
    public DemoModeStore DemoMode { get; }

    /// <summary>The photo booth run as an event.</summary>
    public PhotoBoothEventMode PhotoBoothEvent { get; }

    /// <summary>Whether the main window is visible and not minimized, as App last said.</summary>
    public bool WindowShown { get; private set; }

    /// <summary>Hands the shell's Desktop Control switches to demo mode's Work offline, once App has set them.</summary>
    public void AttachDemoWorkOffline() => demoWorkOffline.Attach(shell.DesktopControlSettings);

    /// <summary>The main window was shown or hidden: a tour card on show is placed again.</summary>
    public void SetWindowShown(bool shown)
    {
        if (WindowShown == shown) return;
        WindowShown = shown;
        if (GuidedTour.ShowsCard) GuidedTourPlace?.Invoke();
    }
}
