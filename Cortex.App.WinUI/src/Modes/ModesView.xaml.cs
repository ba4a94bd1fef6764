using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Cortex.App.Pages.Personalize;

namespace Cortex.App.Modes;

/// <summary>
/// The list of modes, the sibling to McpConnectionsView. Each mode row shows
/// its glyph, name, key, state and line, with a start button or a set-up link;
/// tour gap rows stand for tours that are not ready and offer to set them up,
/// and a mode's tour row shows its tour, a held place, the reason it cannot
/// run, or further tours as pills. One view model serves the standalone and
/// the embedded view; inside a tree the header is hidden and the column loses
/// its margin. PersonalizeScreens.HoldWhileShown keeps the view model held
/// while the view is shown.
/// </summary>
public sealed partial class ModesView
{
    public ModesView(ModesViewModel viewModel, bool inTree = false)
    {
        // Both properties feed OneTime bindings, so they are set before the markup loads and never
        // change afterwards.
        ViewModel = viewModel;
        InTree = inTree;
        InitializeComponent();
        // Column is only assigned by InitializeComponent, so this must follow it; embedded, the
        // column drops its margin of 12.
        if (inTree) Column.Margin = new(0);
        PersonalizeScreens.HoldWhileShown(this, viewModel);
    }

    public ModesViewModel ViewModel { get; }
    public bool InTree { get; }

    // A mode that is there reads at full strength; a mode that is not says
    // so at full strength too, in its state colour.
    public static Microsoft.UI.Xaml.Media.Brush StateInk(ModeState state) =>
        (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources[
            state switch
            {
                ModeState.Live => "SuccessBrush",
                ModeState.Absent => "WarningBrush",
                // Held back, not a problem.
                ModeState.BringBack => "TextSecondaryBrush",
                _ => "TextTertiaryBrush",
            }];

    /// <summary>
    /// Unpickable modes dim their glyph, name and line to 0.45, while the state text keeps full
    /// strength in its own colour.
    /// </summary>
    public static double Ink(bool canBePicked) => canBePicked ? 1.0 : 0.45;

    /// <summary>
    /// A data context that is not a pill does nothing.
    /// </summary>
    void OnTourPillPointer(object sender, PointerRoutedEventArgs e) =>
        (((FrameworkElement)sender).DataContext as TourPillViewModel)?.Approach();

    // Keyboard counterpart to the pointer gesture: focusing a pill
    // approaches it as well.
    void OnTourPillFocus(object sender, RoutedEventArgs e) =>
        (((FrameworkElement)sender).DataContext as TourPillViewModel)?.Approach();
}
