namespace Cortex.App.Call;

using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Wire.Voice;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>A ran task — running, waiting, or finished. Its activity, its plan, its screenshot, its steps.</summary>
public sealed partial class DesktopTaskCardView : Microsoft.UI.Xaml.Controls.UserControl
{
    /// <summary>The task line this card draws.</summary>
    public static readonly DependencyProperty EntryProperty =
        DependencyProperty.Register(nameof(Entry), typeof(TranscriptEntry), typeof(DesktopTaskCardView), new PropertyMetadata(null, (d, e) => ((DesktopTaskCardView)d).Reflect(e.OldValue as TranscriptEntry)));

    public DesktopTaskCardView() => InitializeComponent();

    /// <summary>The transcript entry to draw.</summary>
    public TranscriptEntry? Entry
    {
        get => (TranscriptEntry?)GetValue(EntryProperty);
        set => SetValue(EntryProperty, value);
    }

    /// <summary>The task the entry carries — also the shape the template reads.</summary>
    public DesktopTaskLineViewModel? Task => Entry?.Payload as DesktopTaskLineViewModel;

    // MARK: - Template bindings

    private void Reflect(TranscriptEntry? old)
    {
        // Detach from the previous task first, or it keeps a handler on this card and refreshes it
        // for an entry it no longer shows.
        if (old?.Payload is DesktopTaskLineViewModel oldTask) oldTask.PropertyChanged -= OnTaskChanged;
        if (Task is { } task) task.PropertyChanged += OnTaskChanged;
        // Task is computed from Entry and raises no change of its own, so the template must be
        // re-read whenever Entry is set.
        Bindings.Update();
    }

    /// <summary>
    /// Any task property change re-evaluates every binding on the card.
    /// </summary>
    private void OnTaskChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => Bindings.Update();

    /// <summary>
    /// Failed outranks waiting, so a failed task that also waits gets the danger fill.
    /// </summary>
    public static Brush BadgeFill(bool waiting, bool failed) => CardText.Ink(failed ? "Danger14Brush" : waiting ? "Warning14Brush" : "Accent14Brush");

    /// <summary>Failed · finished · waiting · running — each reads as its own glyph.</summary>
    public static string Glyph(bool waiting, bool succeeded, bool failed) => failed ? "\uE7BA" : succeeded ? "\uE73E" : waiting ? "\uEA8F" : "\uE7F4";

    /// <summary>
    /// Null steps give an empty list.
    /// </summary>
    public static IReadOnlyList<OutcomeRow> Outcomes(IReadOnlyList<DesktopTaskCardStep>? steps) => steps?.Select(step => new OutcomeRow(step)).ToArray() ?? [];

    /// <summary>
    /// A relative or malformed URL shows no image instead of throwing.
    /// </summary>
    public static ImageSource? Shot(string url) => Uri.TryCreate(url, UriKind.Absolute, out var uri) ? new BitmapImage(uri) : null;
}
