using Cortex.App.DemoMode;
using Cortex.App.Modes.Tour;
using Cortex.App.Pages.Home;

namespace Cortex.App.Composition;

/// <summary>
/// The pages the Studio window shows, built once per run, and the demo quick start the screens
/// probe poses on them with a fixed readiness.
/// </summary>
public sealed partial class ShellPages
{
    public ShellPages(HomeViewModel home)
    {
        Home = home;
    }

    public HomeViewModel Home { get; }

    /// <summary>The readiness on this PC the posed demo quick start shows; null when none is posed.</summary>
    public DemoOnThisPc? PosedDemoOnThisPc { get; private set; }

    /// <summary>The tours the posed demo quick start offers; null when none is posed.</summary>
    public TourShelf? PosedDemoShelf { get; private set; }

    /// <summary>Raised when a demo quick start is posed or taken down.</summary>
    public event Action? DemoFrontPosed;

    /// <summary>
    /// Poses the demo quick start with this readiness and the tours this context offers; false,
    /// with nothing posed, when the Studio window is off.
    /// </summary>
    public bool ShowDemoFrontForScreens(DemoOnThisPc onThisPc, ModeTourContext context)
    {
        if (Home.Studio is null) return false;
        PosedDemoOnThisPc = onThisPc;
        PosedDemoShelf = ModeTours.Shelf(context);
        DemoFrontPosed?.Invoke();
        return true;
    }

    /// <summary>Takes the posed demo quick start down; nothing happens when none is posed.</summary>
    public void HideDemoFrontForScreens()
    {
        if (PosedDemoOnThisPc is null) return;
        PosedDemoOnThisPc = null;
        PosedDemoShelf = null;
        DemoFrontPosed?.Invoke();
    }
}
