using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Call;

/// <summary>
/// Live-call: the transcript column laid over the call field's texture, with a frosted
/// fade at its top edge. Like the home page, the call resizes to its own proportion.
/// </summary>
public sealed partial class CallView : UserControl
{
    /// <summary>
    /// Each handler attached here is detached in OnUnloaded, so a reload never doubles the handlers
    /// and an unloaded view stops reacting to the view model.
    /// </summary>
    private void OnLoaded(object _, RoutedEventArgs __)
    {
        ViewModel.Rows.CollectionChanged += OnTranscriptChanged;
        ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        // These run after subscribing, so the current state is shown before any change arrives.
        Tick();
        ReflectComposer();
        ReflectCards();
        // The fade's breath source: the same texture the call field is painted from.
        TranscriptFade.Attach(Artwork,
            (Brush)Microsoft.UI.Xaml.Application.Current.Resources["FrostedCallPanelBrush"],
            32, CallFadeEdges.Top);
        follow.Jump(false);
        TranslateLineMenu.Follow(this, ViewModel);
    }

    private void OnUnloaded(object _, RoutedEventArgs __)
    {
        ViewModel.Rows.CollectionChanged -= OnTranscriptChanged;
        ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        clock.Stop();
    }

    // Modes' settled square is the pick's anchor; the pick does not scroll.
    private (FrameworkElement Anchor, bool Scrollable)? OpenPickerAnchor() =>
        (ModesAnchor(), false);

    private void OnModesAnchorMoved(object _, object __) => PlaceTranslatePicker();

    private void OnViewSizeChanged(object _sender, SizeChangedEventArgs e) =>
        Clip = new RectangleGeometry { Rect = new(0, 0, e.NewSize.Width, e.NewSize.Height) };
    private void OnStageSizeChanged(object _, SizeChangedEventArgs e) =>
        Proportion(e.NewSize.Width, e.NewSize.Height);
    private void OnModeSizeChanged(object _, SizeChangedEventArgs e) => PlaceTranslatePicker();
    private void OnModeHostSizeChanged(object _, SizeChangedEventArgs e) => FitHeldAbove();

    private void OnModeMenuSizeChanged(object _, SizeChangedEventArgs e) => FitHeldAbove();

    /// <summary>
    /// Deferred so the scroll is reflected after the current layout pass rather than inside
    /// SizeChanged.
    /// </summary>
    private void OnTranscriptHeaderSized(object _, SizeChangedEventArgs _e) =>
        DispatcherQueue.TryEnqueue(ReflectCardsScroll);

    private void OnTranscriptPanelSized(object _, SizeChangedEventArgs _e) =>
        DispatcherQueue.TryEnqueue(ReflectCardsScroll);

    private void OnBarkVisibilityChanged(object _, object __) => Tick();

    /// <summary>
    /// The resource must be stored as a double; the unboxing cast fails for any other type,
    /// including integers.
    /// </summary>
    internal static double Metric(string key) =>
        (double)Microsoft.UI.Xaml.Application.Current.Resources[key];
}
