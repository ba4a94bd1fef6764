/*
 * Draws a rail tab as a content control that shows a private header TextBlock unless other content
 * has been set. Dress refreshes the look and runs from the constructor, on a change to Header,
 * Selected or ShowPlate, and when the content is cleared. Opacity and the plate background follow
 * Selected and ShowPlate. Key, KindOrd and IconKind are only stored here.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Home;

/// A tab of the card's left rail: its header (or the content it holds), marked while selected.
public sealed class NavTab : ContentControl
{
    public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(
        nameof(Key), typeof(string), typeof(NavTab), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
        nameof(Header), typeof(string), typeof(NavTab), new PropertyMetadata(string.Empty, (d, _) => ((NavTab)d).Dress()));

    public static readonly DependencyProperty KindOrdProperty = DependencyProperty.Register(
        nameof(KindOrd), typeof(int), typeof(NavTab), new PropertyMetadata(0));

    public static readonly DependencyProperty SelectedProperty = DependencyProperty.Register(
        nameof(Selected), typeof(bool), typeof(NavTab), new PropertyMetadata(false, (d, _) => ((NavTab)d).Dress()));

    public static readonly DependencyProperty IconKindProperty = DependencyProperty.Register(
        nameof(IconKind), typeof(string), typeof(NavTab), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ShowPlateProperty = DependencyProperty.Register(
        nameof(ShowPlate), typeof(bool), typeof(NavTab), new PropertyMetadata(true, (d, _) => ((NavTab)d).Dress()));

    private readonly TextBlock header = new() { TextTrimming = TextTrimming.CharacterEllipsis, VerticalAlignment = VerticalAlignment.Center };

    public NavTab()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        Padding = new Thickness(10, 6, 10, 6);
        CornerRadius = new CornerRadius(6);
        Dress();
    }

    /// The tab's key ("today", "recent", "settings").
    public string Key { get => (string)GetValue(KeyProperty); set => SetValue(KeyProperty, value); }

    public string Header { get => (string)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

    /// The tab's place in the rail.
    public int KindOrd { get => (int)GetValue(KindOrdProperty); set => SetValue(KindOrdProperty, value); }

    public bool Selected { get => (bool)GetValue(SelectedProperty); set => SetValue(SelectedProperty, value); }

    public string IconKind { get => (string)GetValue(IconKindProperty); set => SetValue(IconKindProperty, value); }

    /// Whether the selected tab sits on a plate.
    public bool ShowPlate { get => (bool)GetValue(ShowPlateProperty); set => SetValue(ShowPlateProperty, value); }

    protected override void OnContentChanged(object oldContent, object newContent)
    {
        base.OnContentChanged(oldContent, newContent);
        // Clearing the content lets Dress put the header TextBlock back; content replaced by
        // another element is left alone.
        if (newContent is null) Dress();
    }

    private void Dress()
    {
        header.Text = Header ?? string.Empty;
        // Content set by a caller wins, because the header TextBlock is installed only while the
        // content is empty or is already that TextBlock.
        if (Content is null || ReferenceEquals(Content, header)) Content = header;
        Opacity = Selected ? 1 : 0.7;
        // The plate is the app resource SubtleFillColorSecondaryBrush. The background is null when
        // the tab is unselected, when ShowPlate is false, when there is no current Application, or
        // when the resource is missing.
        Background = Selected && ShowPlate && Application.Current?.Resources.TryGetValue("SubtleFillColorSecondaryBrush", out var plate) == true
            ? (Microsoft.UI.Xaml.Media.Brush)plate
            : null;
    }
}
