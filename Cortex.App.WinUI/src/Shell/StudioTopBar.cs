using Cortex.App.Shell.Studio;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Shell;

/// The Studio window's top bar: the talk title, and the wake control. The wake control shows
/// only while the hands-free shell runs, and carries a state label beside its mark: the colour
/// carries the state at a glance, the label says what it means. The whole surface is absent when
/// neither the talk title nor the wake control is showing, so the chrome gives the reading
/// column back its full height.
public sealed partial class StudioTopBar : UserControl
{
    public StudioTopBar(StudioTopBarViewModel bar)
    {
        // Set before InitializeComponent, since the compiled bindings read Bar. The bindings
        // without Mode=OneWay (title, hint, talk command) take their value once and never follow
        // later changes.
        Bar = bar;
        InitializeComponent();
    }

    /// <summary>
    /// Get-only, so the view stays bound to this one view model for its lifetime.
    /// </summary>
    public StudioTopBarViewModel Bar { get; }

    /// Removes the bindings' property listeners before the window lets go of the host.
    /// {x:Bind} keeps listeners on the view model, so an orphaned host still receives changes
    /// and throws the next time they arrive.
    public void Detach() => Bindings.StopTracking();

    /// The wake dot's brush: green while listening, amber in a recovery state,
    /// the tertiary text colour otherwise. Paired with the label, colour is never the only signal.
    public static Brush Dot(StudioDotTone tone) =>
        (Brush)Application.Current.Resources[tone switch
        {
            StudioDotTone.Positive => "SuccessBrush",
            StudioDotTone.Negative => "WarningBrush",
            _ => "TextTertiaryBrush",
        }];
}
