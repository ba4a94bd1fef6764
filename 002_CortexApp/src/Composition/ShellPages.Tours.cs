using Cortex.App.Modes.Tour;

namespace Cortex.App.Composition;

public sealed partial class ShellPages
{
    /// <summary>The context the guided tours on Modes &amp; Tours are posed with for the screens probe; null when none is posed.</summary>
    public ModeTourContext? PosedGuidedTours { get; private set; }

    /// <summary>Raised when the guided tours are posed or taken down.</summary>
    public event Action? GuidedToursPosed;

    /// <summary>Poses the guided tours with this context, or takes them down with null; nothing happens when it is already so.</summary>
    public void ShowGuidedToursForScreens(ModeTourContext? context)
    {
        if (PosedGuidedTours == context) return;
        PosedGuidedTours = context;
        GuidedToursPosed?.Invoke();
    }
}
